/*
 * Builds the character's hat and trail, at Start from the saved indices into the item library, and
 * later through AssignItem. Each Init method first destroys every child of its parent transform.
 * An index of 0 or below means no item: with no hat the scarfs show, and with no trail a default
 * trail is spawned instead. StartRun and Stop forward to the current items' particles; Character
 * calls them when running starts and on death.
 */
using UnityEngine;

public class CharacterCustomization : SingletonBehaviour<CharacterCustomization>
{
	public Transform m_hatParent;
	public Transform m_trailParent;
	public GameObject[] m_scarfs;
	public GameObject m_defaultTrail;

	private CustomizationItem m_currentHat;
	private CustomizationItem m_currentTrail;

	private void Start()
	{
		AssignItem(SingletonBehaviour<CustomizationItemLibrary>.Instance.Hats[SaveData.GetCurrentHatIndex()]);
		AssignItem(SingletonBehaviour<CustomizationItemLibrary>.Instance.Trails[SaveData.GetCurrentTrailIndex()]);
	}

	public void InitHatToNull()
	{
		int childCount = m_hatParent.childCount;

		// Destroy takes effect at the end of the frame, so childCount still holds during the loop;
		// going from the last index down visits each child once.
		for (int i = childCount - 1; i >= 0; i--)
		{
			Destroy(m_hatParent.GetChild(i).gameObject);
		}

		SetScarfs(true);

		m_currentHat = null;
	}

	public void InitHat(CustomizationItemDefinition hat)
	{
		int childCount = m_hatParent.childCount;

		for (int i = childCount - 1; i >= 0; i--)
		{
			Destroy(m_hatParent.GetChild(i).gameObject);
		}

		// instantiate hat prefab
		if(hat.Index > 0)
		{
			GameObject hatObject = Instantiate(hat.Item.gameObject, m_hatParent);
			hatObject.transform.localPosition = Vector3.zero;
			hatObject.transform.localScale = Vector3.one;

			m_currentHat = hatObject.GetComponent<CustomizationItem>();

			// Scarfs are hidden while a hat is worn and shown again by InitHatToNull.
			SetScarfs(false);
		}
		else
		{
			InitHatToNull();
		}
	}

	public void InitTrailToNull()
	{
		int childCount = m_trailParent.childCount;

		for (int i = childCount - 1; i >= 0; i--)
		{
			Destroy(m_trailParent.GetChild(i).gameObject);
		}

		// Instantiate default trail
		GameObject trailObject = Instantiate(m_defaultTrail, m_trailParent);
		trailObject.transform.localPosition = Vector3.zero;
		trailObject.transform.localScale = Vector3.one;

		// The default trail is not tracked, so StartRun and Stop never touch its particles.
		m_currentTrail = null;
	}

	public void InitTrail(CustomizationItemDefinition trail)
	{
		int childCount = m_trailParent.childCount;

		for (int i = childCount - 1; i >= 0; i--)
		{
			Destroy(m_trailParent.GetChild(i).gameObject);
		}

		// instantiate trail prefab
		if(trail.Index > 0)
		{
			GameObject trailObject = Instantiate(trail.Item.gameObject, m_trailParent);
			trailObject.transform.localPosition = Vector3.zero;
			trailObject.transform.localScale = Vector3.one;

			m_currentTrail = trailObject.GetComponent<CustomizationItem>();
		}
		else
		{
			InitTrailToNull();
		}

		
	}

	public void SetScarfs(bool enabled)
	{
		for (int i = 0; i < m_scarfs.Length; i++)
		{
			m_scarfs[i].SetActive(enabled);
		}
	}

	public void StartRun()
	{
		// Unity's object null check also skips an item that has been destroyed.
		if(m_currentHat)
		{
			m_currentHat.StartRun();
		}
        if(m_currentTrail)
        {
            m_currentTrail.StartRun();
        }
	}

	public void Stop()
	{
		if(m_currentHat)
		{
			m_currentHat.Stop();
		}
		if(m_currentTrail)
		{
			m_currentTrail.Stop();
		}
	}

	public void AssignItem(CustomizationItemDefinition item)
	{
		// Dispatches on the prefab's type, so one call works for either list. Any other type is
		// ignored.
		if(item.Item.m_type == CustomizationItem.ItemType.Hat)
		{
			InitHat(item);
		}
		else if(item.Item.m_type == CustomizationItem.ItemType.Trail)
		{
			InitTrail(item);
		}
	}
}
