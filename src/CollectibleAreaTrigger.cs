/*
 * One of three trigger zones under a LevelCollectible; each sets or clears its matching area flag
 * as the Player-tagged collider enters or leaves. Leaving the outer zone uncollected is a too-late
 * failure that ends the game and hides the collectible. Both handlers ignore events once the
 * collectible is collected, the player is dead or the game is over.
 */
using UnityEngine;

public class CollectibleAreaTrigger : MonoBehaviour
{
	public enum Type
	{
		InArea,
		OK,
		Perfect
	}

	private LevelCollectible m_collectible;
	public Type m_type;

	private void Start()
	{
		m_collectible = GetComponentInParent<LevelCollectible>();
	}

	private void OnTriggerEnter(Collider col)
	{
		// After this guard trips the flags freeze at their last values, so a second game over
		// can't fire from a later exit.
		if (m_collectible.m_collected || !SingletonBehaviour<Character>.Instance.IsAlive || SingletonBehaviour<GameManager>.Instance.State == GameState.GameOver)
		{
			return;
		}

		if (col.tag == "Player")
		{
			if (m_type == Type.InArea)
			{
				m_collectible.IsInArea = true;
			}
			else if(m_type == Type.OK)
			{
				m_collectible.IsInOKArea = true;
			}
			else if(m_type == Type.Perfect)
			{
				m_collectible.IsInPerfectArea = true;
			}
		}
	}

	private void OnTriggerExit(Collider col)
	{
		if (m_collectible.m_collected || !SingletonBehaviour<Character>.Instance.IsAlive || SingletonBehaviour<GameManager>.Instance.State == GameState.GameOver)
		{
			return;
		}

		if (col.tag == "Player")
		{
			if (m_type == Type.InArea)
			{
				// The character only pushes right, so leaving the outer zone uncollected means it
				// has run past.
				m_collectible.IsInArea = false;

				SingletonBehaviour<PerformanceIndicator>.Instance.ShowTooLate();
				SingletonBehaviour<GameManager>.Instance.GameOver(true);

				m_collectible.Hide();
			}
			else if(m_type == Type.OK)
			{
				m_collectible.IsInOKArea = false;
			}
			else if(m_type == Type.Perfect)
			{
				m_collectible.IsInPerfectArea = false;
			}
		}
	}
}
