/*
 * Downloads a JSON list of other games from m_portalUrl and builds one prefab entry for each game
 * allowed on the current platform, filling it with the game's downloaded image, description and
 * link buttons. Initialize shows the panel and starts Open, and Close hides it again, restoring
 * the main screen unless the game is over. m_loaded lasts across openings, so the entries are
 * built only once.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.UI;
using Pathfinding.Serialization.JsonFx;

public class ALVORIAGamePortalInitializer : MonoBehaviour
{
	public GameObject m_content;
	public GameObject m_wifiSign;
	public string m_currentGameName;

	private bool m_loaded = false;

	public GameObject m_itemPrefab;
	public Transform m_contentParent;

	public GameObject m_loading;

	public string m_portalUrl = "https://gameportal.example/portal/portal_cfg.json";

	private WWWData m_data;

	public void Initialize()
	{
		m_content.SetActive(true);
		// Routes the back button to Close while the panel is shown.
		IngameUIManager.Instance.BackButtonAction = Close;
		StartCoroutine(Open());
	}

	public void Close()
	{
		// At game over the main buttons are left as they are.
		if (GameManager.Instance.State != GameState.GameOver)
		{
			IngameUIManager.Instance.SetDefaultBackButtonAction();
			IngameUIManager.Instance.m_mainScreen.ShowMainButtons();
		}
		m_content.SetActive(false);
	}

	private IEnumerator Open()
	{
		m_wifiSign.SetActive(false);
		m_loading.SetActive(true);

		WWW www = new WWW(m_portalUrl);
		yield return www;

		m_loading.SetActive(false);
		// A panel closed during the download keeps the main buttons that Close restored.
		if (m_content.activeSelf)
			IngameUIManager.Instance.m_mainScreen.HideMainButtons(false);

		// Later openings keep the entries already built; the download still runs each time, but
		// its result is dropped.
		if (m_loaded)
		{
			yield break;
		}

		if (www.isDone)
		{
			// A non-empty error shows the wifi sign and leaves m_loaded false, so the next opening
			// tries again.
			if (!string.IsNullOrEmpty(www.error))
			{
				//could not download data
				m_wifiSign.SetActive(true);
			}
			else
			{
				//downloading success
				m_wifiSign.SetActive(false);

				m_data = JsonReader.Deserialize<WWWData>(www.text);
				// Set before the entries are made, so an opening whose download ends meanwhile adds
				// none.
				m_loaded = true;

				foreach (ItemData item in m_data.portalItems)
				{
					// The running game is left out of its own portal.
					if (item.name != m_currentGameName)
					{
						// The flags must be exactly the string "true"; the Windows editor shows
						// every item whatever the flags say.
						if ((item.showOnAndroid == "true" && Application.platform == RuntimePlatform.Android)
						    || (item.showOnIOS == "true" && Application.platform == RuntimePlatform.IPhonePlayer)
						    || Application.platform == RuntimePlatform.WindowsEditor)
						{
							GameObject item_go = UnityEngine.Object.Instantiate(m_itemPrefab);
							item_go.transform.SetParent(m_contentParent);
							item_go.transform.localScale = Vector3.one;
							item_go.transform.position = m_contentParent.position;

							ALVORIAGamePortalItem item_con = item_go.GetComponent<ALVORIAGamePortalItem>();
							WWW imagewww = new WWW(item.imageURL);
							// Images load one at a time, and the loop waits for each one before it
							// makes the next entry.
							yield return imagewww;
							item_con.CreateTexture(imagewww.texture);

							item_con.SetDescription(item.description);

							foreach(Link l in item.buttons)
							{
								string url = l.url;
								// On Android urlAndroid replaces url; other platforms use url.
								if (Application.platform == RuntimePlatform.Android)
									url = l.urlAndroid;
								item_con.CreateButton(l.text, url);
							}
						}
					}
				}
			}
		}
	}

	public class WWWData
	{
		public ItemData[] portalItems;
	}

	public class ItemData
	{
		public string name;
		public string imageURL;
		public string description;
		public string showOnAndroid;
		public string showOnIOS;
		public Link[] buttons;
	}

	public class Link
	{
		public string url;
		public string urlAndroid;
		public string text;
	}
}
