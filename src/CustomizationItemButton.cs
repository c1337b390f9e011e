/*
 * Drives one hat or trail button in the customization list. The page hands it an item definition,
 * and it shows a locked, off or on look from saved unlock data. A click equips the item through
 * the page and the character, saves the choice and plays a short scale pulse. The page switches
 * every button of a category off before this one switches on, and a locked button ignores both
 * clicks and switch-off.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomizationItemButton : MonoBehaviour
{
	public GameObject m_contentOn;
	public GameObject m_contentOff;
	public GameObject m_lock;
	public Image m_icon;

	private CustomizationItemDefinition m_item;
	private CustomizationPage m_customizationPage;
	private Coroutine m_scaleRoutine;

	/// <summary>
	/// Set only by Lock and Unlock; it stays false for items that are never lock-checked, so those
	/// buttons accept clicks.
	/// </summary>
	private bool m_locked;

	public int ListIndex { get; set; }

	// Use this for initialization
	void Start()
	{
		m_customizationPage = GetComponentInParent<CustomizationPage>();
	}

	/// <summary>
	/// Item types other than Hat and Trail leave the current look and the lock flag untouched.
	/// </summary>
	public void CheckLock()
	{
		if(m_item.Item.m_type == CustomizationItem.ItemType.Hat)
		{
			if(!SaveData.IsHatUnlockedByIndex(m_item.Index))
			{
				Lock();
			}
			else
			{
				Unlock();
			}
		}
		else if(m_item.Item.m_type == CustomizationItem.ItemType.Trail)
		{
			if(!SaveData.IsTrailUnlockedByIndex(m_item.Index))
			{
				Lock();
			}
			else
			{
				Unlock();
			}
		}
	}

	private void Lock()
	{
		m_contentOn.SetActive(false);
		m_contentOff.SetActive(false);
		m_icon.gameObject.SetActive(false);
		m_lock.SetActive(true);
		m_locked = true;
	}

	private void Unlock()
	{
		m_contentOn.SetActive(false);
		m_contentOff.SetActive(true);
		m_icon.gameObject.SetActive(true);
		m_lock.SetActive(false);
		m_locked = false;
	}

	/// <summary>
	/// Lock state is refreshed only for items flagged LockedOnStart; other items keep whatever look
	/// the prefab or an earlier call left.
	/// </summary>
	public void Initialize(CustomizationItemDefinition item)
	{
		m_icon.sprite = item.Sprite;
		m_item = item;

		// Check if we have unlocked these items
		if (item.LockedOnStart)
		{
			CheckLock();
		}
	}

	private System.Collections.IEnumerator Activation()
	{
		// Each half advances timer by deltaTime/0.15, so growing to 1.2 and shrinking back take
		// about 0.15 s each; the final assignment removes the leftover from the last frame, where
		// timer stopped below 1.
		float scaleTime = 0.15f;
		float timer = 0f;
		float scale = 1.2f;

		while (timer < 1f)
		{
			transform.localScale = Vector3.Lerp(Vector3.one, new Vector3(scale, scale, scale), timer);

			timer += Time.deltaTime / scaleTime;
			yield return null;
		}

		timer = 0f;

		while (timer < 1f)
		{
			transform.localScale = Vector3.Lerp(new Vector3(scale, scale, scale), Vector3.one, timer);

			timer += Time.deltaTime / scaleTime;
			yield return null;
		}

		transform.localScale = Vector3.one;
	}

	public void UseItem()
	{
		if (m_locked)
			return;

		m_customizationPage.UseItem(m_item);

		SingletonBehaviour<CharacterCustomization>.Instance.AssignItem(m_item);

		if (m_item.Item.m_type == CustomizationItem.ItemType.Hat)
		{
			SaveData.SaveCurrentHatIndex(m_item.Index);
		}
		else if (m_item.Item.m_type == CustomizationItem.ItemType.Trail)
		{
			SaveData.SaveCurrentTrailIndex(m_item.Index);
		}

		SwitchOn(true);
	}

	public void SwitchOn(bool animate = false)
	{
		if (animate)
		{
			// Stopping the previous pulse keeps two routines from writing the scale at once;
			// starting is skipped on an inactive object, where Unity cannot run coroutines.
			if (m_scaleRoutine != null)
				StopCoroutine(m_scaleRoutine);

			if (gameObject.activeInHierarchy)
				m_scaleRoutine = StartCoroutine(Activation());
		}

		m_contentOn.SetActive(true);
		m_contentOff.SetActive(false);
	}

	public void SwitchOff()
	{
		if (m_locked)
			return;

		transform.localScale = Vector3.one;

		m_contentOn.SetActive(false);
		m_contentOff.SetActive(true);
	}
}
