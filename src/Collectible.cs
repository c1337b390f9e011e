/*
 * A collectible judged by x distance when TryCollect is called. Inside the perfect radius it
 * scores 2, inside the acceptable radius it scores 1; both apply the stored action to the player
 * and raise OnCollected. Inside only the outer radius, the player pressed too soon and the game
 * ends. Update ends the game as too late once the player passes the acceptable radius uncollected.
 * Background colors follow palette changes while the object is enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Collectible : MonoBehaviour
{
	/// <summary>
	/// The argument is true for a perfect collect and false for an OK one.
	/// </summary>
	public static System.Action<bool> OnCollected;

	public SpriteRenderer m_bgOK;
	public SpriteRenderer m_bgPerfect;

	/// <summary>
	/// The three radii are nested half-widths along x, widest first.
	/// </summary>
	public float m_inAreaRadius = 1.8f;
	private float m_acceptableRadius = 1.1f;
	private float m_perfectRadius = 0.26f;

	public Character.Action m_action;
	public Vector3 m_force;

	public GameObject[] m_visuals;

	public Transform m_animParent;

	public GameObject m_particleCollectOKPrefab;
	private GameObject m_particleCollectOK;
	public GameObject m_particleCollectPerfectPrefab;
	private GameObject m_particleCollectPerfect;

	private bool m_collected;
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

		// Both particle objects are created hidden and switched on only by the matching collect
		// branch.
		GameObject go = Instantiate(m_particleCollectOKPrefab, transform.position, Quaternion.identity);
		go.transform.parent = m_animParent;
		m_particleCollectOK = go;
		m_particleCollectOK.SetActive(false);

		go = Instantiate(m_particleCollectPerfectPrefab, transform.position, Quaternion.identity);
		go.transform.parent = m_animParent;
		m_particleCollectPerfect = go;
		m_particleCollectPerfect.SetActive(false);

		// Update reads this cached reference, so Character's singleton must exist by this Start.
		m_player = SingletonBehaviour<Character>.Instance;
	}

	private void OnDrawGizmosSelected()
	{
		Gizmos.color = Color.yellow;
		// Each box is twice its radius wide, which matches the two-sided check in
		// IsPlayerInRadius.
		Gizmos.DrawWireCube(transform.position, new Vector3(m_inAreaRadius * 2, 1, 0));
		Gizmos.DrawWireCube(transform.position, new Vector3(m_acceptableRadius * 2, 0.75f, 0));
		Gizmos.DrawWireCube(transform.position, new Vector3(m_perfectRadius * 2, 0.5f, 0));
	}

	public void TryCollect()
	{
		if (IsPlayerInRadius(m_inAreaRadius) && SingletonBehaviour<Character>.Instance.IsAlive && !m_collected)
		{
			// Checked from narrowest outwards. For example, offsets of 0.2, 0.8 and 1.5 give
			// perfect, OK and too soon.
			if (IsPlayerInRadius(m_perfectRadius))
			{
				SingletonBehaviour<GameManager>.Instance.AddScore(2);
				Collect();
				m_particleCollectPerfect.SetActive(true);
				if(OnCollected != null)
				{
					OnCollected(true);
				}
			}
			else if (IsPlayerInRadius(m_acceptableRadius))
			{
				SingletonBehaviour<GameManager>.Instance.AddScore(1);
				Collect();
				m_particleCollectOK.SetActive(true);
				if (OnCollected != null)
				{
					OnCollected(false);
				}
			}
			else if (IsPlayerInRadius(m_inAreaRadius) && SingletonBehaviour<Character>.Instance.IsAlive)
			{
				// Reached for offsets between the acceptable and outer radii.
				StartCoroutine(Disappear());

				for (int i = 0; i < m_visuals.Length; i++)
				{
					m_visuals[i].SetActive(false);
				}
				SingletonBehaviour<PerformanceIndicator>.Instance.ShowTooSoon();
				SingletonBehaviour<GameManager>.Instance.GameOver(true);
			}
		}
	}

	private void Update()
	{
		// Triggers once the player is more than the acceptable radius to the right while
		// uncollected.
		if (m_player.transform.position.x > transform.position.x + m_acceptableRadius && !m_collected && SingletonBehaviour<Character>.Instance.IsAlive)
		{
			SingletonBehaviour<PerformanceIndicator>.Instance.ShowTooLate();
			SingletonBehaviour<GameManager>.Instance.GameOver(true);

			for (int i = 0; i < m_visuals.Length; i++)
			{
				m_visuals[i].SetActive(false);
			}
		}
	}

	private void Collect()
	{
		// Set first, so later TryCollect calls and the too-late check in Update skip this
		// collectible.
		m_collected = true;
		m_player.ApplyAction(m_action, m_force);
		StartCoroutine(Disappear());
	}

	private IEnumerator Disappear()
	{
		for(int i = 0; i < m_visuals.Length; i++)
		{
			m_visuals[i].SetActive(false);
		}

		// The visuals hide at once; the object is deactivated 3 s later, which also stops Update.
		yield return new WaitForSeconds(3);
		this.gameObject.SetActive(false);
	}

	private bool IsPlayerInRadius(float radius)
	{
		// These are two signed offsets. With the marker at x 10, a player at 9.5 gives before 0.5,
		// and a player at 10.3 gives after 0.3.
		float distToPlayerBefore = transform.position.x - m_player.transform.position.x;
		float distToPlayerAfter = m_player.transform.position.x - transform.position.x;

		// Either side of the marker within radius counts; distance exactly zero counts on the
		// before side.
		return (distToPlayerBefore < radius && distToPlayerBefore >= 0 || distToPlayerAfter < radius && distToPlayerAfter > 0);
	}

}
