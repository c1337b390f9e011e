/*
 * Holds an enemy kinematic until the player enters its trigger. It then spawns a hit effect 1 unit
 * above, turns physical, is knocked away with an impulse and spin, plays a punch and increments
 * the saved kill count. m_alive makes this happen once.
 */
using UnityEngine;

public class EnemyCharacter : MonoBehaviour
{
	public Collider m_collider;
	public GameObject m_hitParticle;
	private Rigidbody m_rb;
	/// <summary>
	/// The Vector3 (10,4,0) is stored as a Vector2. AddForce later widens it back to a Vector3 with
	/// z 0.
	/// </summary>
	public Vector2 m_impulse = new Vector3(10, 4);
	private bool m_alive = true;

	private void Start()
	{
		m_rb = GetComponent<Rigidbody>();
		m_rb.isKinematic = true;
	}

	public void OnTriggerEnter(Collider col)
	{
		if(!m_alive || !SingletonBehaviour<Character>.Instance.IsAlive)
		{
			return;
		}

		if(col.tag == "Player")
		{
			Die();
		}
	}

	private void Die()
	{
		Vector3 pos = transform.position;
		pos.y += 1.0f;

		Instantiate(m_hitParticle.gameObject, pos, Quaternion.identity);

		m_alive = false;
		// The collider is disabled so the flying body raises no more triggers.
		m_collider.enabled = false;
		m_rb.isKinematic = false;

		m_rb.AddForce(m_impulse, ForceMode.Impulse);
		m_rb.angularVelocity = new Vector3(0, 0, 50);

		SingletonBehaviour<AudioManager>.Instance.PlaySFX(SingletonBehaviour<AudioManager>.Instance.Clips.punch, 1f, 1f);

		SaveData.SaveEnemyKilledCount();
	}
}
