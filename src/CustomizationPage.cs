/*
 * Builds and runs the hat and trail customization screen. Start creates one button per library
 * entry, collects them in the same order and initializes each with its definition, so button i and
 * library entry i must match. It then equips the saved hat and trail, fills the price texts and
 * sets the purchase buttons. Show, ReturnFromGiftGiving and Close open and close the screen and
 * set the back-button action, while the tab methods swap which category list is visible. Money
 * changes and finished ads arrive through static events, subscribed only while the component is
 * enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomizationPage : MonoBehaviour
{
	// Containers
	public GameObject m_content;
	public GameObject m_hatsParent;
	public GameObject m_trailsParent;
	public GameObject m_hatsContent;
	public GameObject m_trailsContent;

	public ScrollRect m_hatsScrollList;
	public ScrollRect m_trailsScrollList;

	// Prefabs
	public GameObject m_hatButtonPrefab;
	public GameObject m_trailButtonPrefab;

	// Category buttons
	public CategoryButton m_hatCategoryButton;
	public CategoryButton m_trailsCategoryButton;

	// Item buttons
	private CustomizationItemButton[] m_hatButtons;
	private CustomizationItemButton[] m_trailButtons;

	public Text[] m_itemPriceTexts;

	public Text m_videoRewardText;

	public GameObject m_getItemButtonEnabled;
	public GameObject m_getItemButtonDisabled;

	public GameObject m_videoButton;

	public GameObject m_buttonContainer;

	public GameObject m_noMoreItemsContent;

	// Helpers

	private Page m_currentPage;

	/// <summary>
	/// True from Show until Close; it gates the video reward, so an ad finishing while the screen
	/// is closed adds no money.
	/// </summary>
	private bool m_inCustomizationMode;

	public enum Page
	{
		Hats,
		Trails
    }

	// Use this for initialization
	void Start()
	{
		// Buttons must exist before the GetComponentsInChildren calls below, which gather them in
		// hierarchy order to pair them with library indices.
		InstantiateButtons();

		m_hatButtons = m_hatsContent.GetComponentsInChildren<CustomizationItemButton>();
		m_trailButtons = m_trailsContent.GetComponentsInChildren<CustomizationItemButton>();

		InitializeButtonStates();

		for (int i = 0; i < m_itemPriceTexts.Length; i++)
		{
			m_itemPriceTexts[i].text = ResourceManager.CustomizationItemCost.ToString();
		}

		m_videoRewardText.text = "+" + ResourceManager.VideoRewardAmount.ToString();

		UpdatePurchaseButtons();
	}

	private void OnEnable()
	{
		ResourceManager.OnMoneyAmountChanged += UpdatePurchaseButtons;
		AdManager.OnAdFinished += GiveVideoReward;

		// The ad readiness check is skipped in the Windows editor, so the video button stays
		// visible there; elsewhere this method only hides it.
		if (Application.platform != RuntimePlatform.WindowsEditor)
		{
			if (!SingletonBehaviour<AdManager>.Instance.IsIncentivizedAdReady())
			{
				m_videoButton.SetActive(false);
			}
		}
	}

	private void OnDisable()
	{
		ResourceManager.OnMoneyAmountChanged -= UpdatePurchaseButtons;
		AdManager.OnAdFinished -= GiveVideoReward;
	}

	/// <summary>
	/// Both variants are cleared first, so exactly one of enabled or disabled ends up active; once
	/// every item is owned, the button row is swapped for the no-more-items content, and nothing
	/// here turns it back.
	/// </summary>
	private void UpdatePurchaseButtons()
	{
		m_getItemButtonEnabled.SetActive(false);
		m_getItemButtonDisabled.SetActive(false);

		if (ResourceManager.HasMoreMoneyThan(ResourceManager.CustomizationItemCost))
		{
			m_getItemButtonEnabled.SetActive(true);
		}
		else
		{
			m_getItemButtonDisabled.SetActive(true);
		}

		if(SaveData.HasPlayerGotAllCustomizationItems())
		{
			m_noMoreItemsContent.SetActive(true);
			m_buttonContainer.SetActive(false);
		}
	}

	private void InstantiateButtons()
	{
		for (int i = 0; i < SingletonBehaviour<CustomizationItemLibrary>.Instance.Hats.Length; i++)
		{
			// Position and scale are reset after parenting, so each copy starts at the content
			// origin with unit scale.
			GameObject g = Instantiate(m_hatButtonPrefab.gameObject, m_hatsContent.transform);
			g.GetComponent<RectTransform>().localPosition = Vector3.zero;
			g.transform.localScale = Vector3.one;
		}

		for (int i = 0; i < SingletonBehaviour<CustomizationItemLibrary>.Instance.Trails.Length; i++)
		{
			GameObject g = Instantiate(m_trailButtonPrefab.gameObject, m_trailsContent.transform);
			g.GetComponent<RectTransform>().localPosition = Vector3.zero;
			g.transform.localScale = Vector3.one;
		}
	}

	public void InitializeButtonStates()
	{
		int listIndex = 0;

		for (int i = 0; i < SingletonBehaviour<CustomizationItemLibrary>.Instance.Hats.Length; i++)
		{
			CustomizationItemDefinition def = SingletonBehaviour<CustomizationItemLibrary>.Instance.Hats[i];
			CustomizationItemButton hatButton = m_hatButtons[i];

			hatButton.Initialize(def);
			// ListIndex equals i here; the separate counter restarts at zero for trails.
			hatButton.ListIndex = listIndex;
			listIndex++;
		}

		listIndex = 0;

		for (int i = 0; i < SingletonBehaviour<CustomizationItemLibrary>.Instance.Trails.Length; i++)
		{
			CustomizationItemDefinition def = SingletonBehaviour<CustomizationItemLibrary>.Instance.Trails[i];
			CustomizationItemButton trailButton = m_trailButtons[i];

			trailButton.Initialize(def);
			trailButton.ListIndex = listIndex;
			listIndex++;
		}

		// The saved indices pick definitions straight from the library, and def.Index then picks
		// the button, so saved values must be in range and each Index must equal its library
		// position.
		CustomizationItemDefinition initDefinition = SingletonBehaviour<CustomizationItemLibrary>.Instance.Hats[SaveData.GetCurrentHatIndex()];
		CustomizationItemDefinition trailDefinition = SingletonBehaviour<CustomizationItemLibrary>.Instance.Trails[SaveData.GetCurrentTrailIndex()];

		// UseItem switches every button of that category off, then SwitchOn lights only the
		// equipped one with a pulse.
		UseItem(initDefinition);
		UseItem(trailDefinition);
		m_hatButtons[initDefinition.Index].SwitchOn(true);
		m_trailButtons[trailDefinition.Index].SwitchOn(true);
	}

	public void Show()
	{
		SingletonBehaviour<IngameUIManager>.Instance.m_mainScreen.HideMainButtons(true);
		SingletonBehaviour<IngameUIManager>.Instance.BackButtonAction = Close;

		m_content.SetActive(true);
		// Forced because m_currentPage starts as Hats, the enum default, so an unforced call on
		// first open would return before showing the hats list.
		ChangeToHats(true);
		// Rerunning initialization re-reads unlocks and the saved equipped items each time the
		// screen opens.
		InitializeButtonStates();

		ScrollLists();

		m_inCustomizationMode = true;
	}

	public void ReturnFromGiftGiving(CustomizationItemDefinition def)
	{
		SingletonBehaviour<IngameUIManager>.Instance.m_mainScreen.HideMainButtons(true);
		SingletonBehaviour<IngameUIManager>.Instance.BackButtonAction = Close;

		m_content.SetActive(true);

		// Opens the tab of the item just received; other item types leave both lists as they were.
		if (def.Item.m_type == CustomizationItem.ItemType.Hat)
		{
			ChangeToHats(true);
		}
		else if (def.Item.m_type == CustomizationItem.ItemType.Trail)
		{
			ChangeToTrails(true);
        }

		InitializeButtonStates();

		// Money was deducted when the purchase began, so the purchase buttons are refreshed here.
		UpdatePurchaseButtons();
		ScrollLists();
    }

	public void PurchaseNewItem()
	{
		// Without enough money nothing is deducted, and the currency indicator is highlighted
		// instead.
		if (ResourceManager.HasMoreMoneyThan(ResourceManager.CustomizationItemCost))
		{
			m_content.SetActive(false);
			ResourceManager.DeductMoney(ResourceManager.CustomizationItemCost);

			FindObjectOfType<ReceiveItemPage>().StartSequence();
			SingletonBehaviour<IngameUIManager>.Instance.BackButtonAction = null;
		}
		else
		{
			SingletonBehaviour<CurrencyIndicator>.Instance.Highlight();
		}
	}

	public void StartAd()
	{
		SingletonBehaviour<AdManager>.Instance.ShowIncentivizedAd();
	}

	private void GiveVideoReward()
	{
		if (!m_inCustomizationMode)
			return;

		ResourceManager.AddMoney(ResourceManager.VideoRewardAmount);
    }

	public void Close()
	{
		SingletonBehaviour<AudioManager>.Instance.FadeMusicVolumeTo(1f);
		SingletonBehaviour<IngameUIManager>.Instance.m_mainScreen.ShowMainButtons();
		SingletonBehaviour<IngameUIManager>.Instance.SetDefaultBackButtonAction();
		m_content.SetActive(false);
		m_inCustomizationMode = false;
	}

	/// <summary>
	/// Only switches buttons off; the caller switches the chosen one on. Locked buttons ignore
	/// SwitchOff, so they keep their lock look.
	/// </summary>
	public void UseItem(CustomizationItemDefinition item)
	{
		if (item.Item.m_type == CustomizationItem.ItemType.Hat)
		{
			for (int i = 0; i < m_hatButtons.Length; i++)
				m_hatButtons[i].SwitchOff();
		}
		else if (item.Item.m_type == CustomizationItem.ItemType.Trail)
		{
			for (int i = 0; i < m_trailButtons.Length; i++)
				m_trailButtons[i].SwitchOff();
		}
	}

	public void ChangeToHats(bool byForce = false)
	{
		// byForce reruns the switch even when this tab is already current.
		if (m_currentPage == Page.Hats && !byForce)
			return;

		HideAll();

		m_hatCategoryButton.SwitchOn();
		m_hatsParent.gameObject.SetActive(true);

		m_currentPage = Page.Hats;

		ScrollLists();
	}

	public void ChangeToTrails(bool byForce = false)
	{
		if (m_currentPage == Page.Trails && !byForce)
			return;

		HideAll();

		m_trailsCategoryButton.SwitchOn();
		m_trailsParent.gameObject.SetActive(true);

		m_currentPage = Page.Trails;

		ScrollLists();
	}

	private void HideAll()
	{
		m_hatCategoryButton.SwitchOff();
		m_trailsCategoryButton.SwitchOff();

		m_hatsParent.gameObject.SetActive(false);
		m_trailsParent.gameObject.SetActive(false);
	}

	/// <summary>
	/// Maps each saved index to a scroll position in steps of three: 0–2 gives 1 (the top of a
	/// vertical ScrollRect), 3–5 gives 0.75, 6–8 gives 0.5, 9–11 gives 0.25, and 12 or more gives 0
	/// (the bottom). For example, hat index 7 scrolls the hat list to 0.5.
	/// </summary>
	public void ScrollLists()
	{
		int hatIndex = SaveData.GetCurrentHatIndex();

		float value = 0f;

		if(hatIndex < 3)
		{
			value = 1f;
		}
		else if(hatIndex < 6)
		{
			value = 0.75f;
		}
		else if(hatIndex < 9)
		{
			value = 0.5f;
		}
		else if(hatIndex < 12)
		{
			value = 0.25f;
		}
		else
		{
			value = 0.0f;
		}

		m_hatsScrollList.verticalNormalizedPosition = value;

		int trailIndex = SaveData.GetCurrentTrailIndex();

		value = 0f;

		if (trailIndex < 3)
		{
			value = 1f;
		}
		else if (trailIndex < 6)
		{
			value = 0.75f;
		}
		else if (trailIndex < 9)
		{
			value = 0.5f;
		}
		else if (trailIndex < 12)
		{
			value = 0.25f;
		}
		else
		{
			value = 0.0f;
		}

		m_trailsScrollList.verticalNormalizedPosition = value;
	}
}
