/*
 * A collectible judged by trigger zones rather than by distance: child CollectibleAreaTrigger
 * components set the three area flags. TryCollect reads them: the perfect zone scores 2 and the OK
 * zone scores 1, and both apply the stored action to the player. Being inside only the outer zone
 * shows a failure and ends the game. Background colors follow palette changes while the object is
 * enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelCollectible : MonoBehaviour
{
	public SpriteRenderer m_bgOK;
	public SpriteRenderer m_bgPerfect;

	public Character.Action m_action;
	public Vector3 m_force;

	public GameObject[] m_visuals;

	public Transform m_animParent;

	public GameObject m_particleCollectOKPrefab;
	private GameObject m_particleCollectOK;
	public GameObject m_particleCollectPerfectPrefab;
	private GameObject m_particleCollectPerfect;

	/// <summary>
	/// Public so the area triggers can stop updating flags once it is collected.
	/// </summary>
	public bool m_collected;
	private Character m_player;

	private void OnEnable()
	{
		PaletteController.OnPaletteChanged += ChangeColors;
	}

	private void OnDisable()
	{
		PaletteController.OnPaletteChanged -= ChangeColors;
	}

	private void ChangeColors()
	{
		m_bgOK.color = SingletonBehaviour<PaletteController>.Instance.m_currentPalette.CollectibleOKColor;
		m_bgPerfect.color = SingletonBehaviour<PaletteController>.Instance.m_currentPalette.CollectiblePerfectColor;
	}

	private void Start()
	{
		ChangeColors();

		GameObject go = Instantiate(m_particleCollectOKPrefab, transform.position, Quaternion.identity);
		go.transform.parent = m_animParent;
		m_particleCollectOK = go;
		m_particleCollectOK.SetActive(false);

		go = Instantiate(m_particleCollectPerfectPrefab, transform.position, Quaternion.identity);
		go.transform.parent = m_animParent;
		m_particleCollectPerfect = go;
		m_particleCollectPerfect.SetActive(false);

		m_player = SingletonBehaviour<Character>.Instance;
	}

	/// <summary>
	/// Set and cleared by the area triggers on enter and exit.
	/// </summary>
	public bool IsInArea { get; set; }
	public bool IsInOKArea { get; set; }
	public bool IsInPerfectArea { get; set; }

	public void TryCollect()
	{
		if (IsInArea && SingletonBehaviour<Character>.Instance.IsAlive && !m_collected)
		{
			// Several flags can be true at once; the perfect zone is checked first, so it wins.
			if (IsInPerfectArea)
			{
				SingletonBehaviour<GameManager>.Instance.AddScore(2);
				Collect();
				m_particleCollectPerfect.SetActive(true);
			}
			else if (IsInOKArea)
			{
				SingletonBehaviour<GameManager>.Instance.AddScore(1);
				Collect();
				m_particleCollectOK.SetActive(true);
			}
			else if (IsInArea && SingletonBehaviour<Character>.Instance.IsAlive)
			{
				StartCoroutine(Disappear());

				for (int i = 0; i < m_visuals.Length; i++)
				{
					m_visuals[i].SetActive(false);
				}
				SingletonBehaviour<PerformanceIndicator>.Instance.ShowFailed();
				SingletonBehaviour<GameManager>.Instance.GameOver(true);
			}
		}
	}

	private void Collect()
	{
		// This guard makes Collect run once even if TryCollect is called again in the same frame.
		if(m_collected)
		{
			return;
		}

		m_collected = true;
		m_player.ApplyAction(m_action, m_force);
		StartCoroutine(Disappear());
	}

	/// <summary>
	/// Called by the outer trigger on a too-late exit; it hides the visuals but leaves the object
	/// active.
	/// </summary>
	public void Hide()
	{
		for (int i = 0; i < m_visuals.Length; i++)
		{
			m_visuals[i].SetActive(false);
		}
	}

	private IEnumerator Disappear()
	{
		for(int i = 0; i < m_visuals.Length; i++)
		{
			m_visuals[i].SetActive(false);
		}

		// Deactivating the object also runs OnDisable, which unsubscribes from palette changes.
		yield return new WaitForSeconds(3);
		this.gameObject.SetActive(false);
	}
}
