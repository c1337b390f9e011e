/*
 * A breakable obstacle whose rigidbodies stay kinematic until the player enters its trigger. Then
 * each body is released with the same right-and-up impulse and spin. An optional hit effect, an
 * optional sound and optional self-destruction follow. m_alive ensures this runs only once.
 */
using UnityEngine;

public class GenericObstacle : MonoBehaviour
{
	public Collider[] m_colliders;
	public Rigidbody[] m_rigidbodies;
	public GameObject m_hitParticle;
	public float m_hitParticleYOffset;

	public float m_destroyForceUp;
	public float m_destroyForceRight;
	public float m_destroyAngularVelocity;
	public bool m_destroyOnTrigger;
	public AudioClip m_destroyAudioClip;
	public float m_volume;

	private bool m_alive = true;

	private void Start()
	{
		for(int i = 0; i < m_rigidbodies.Length; i++)
		{
			m_rigidbodies[i].isKinematic = true;
		}
	}

	public void OnTriggerEnter(Collider col)
	{
		if (!m_alive || !SingletonBehaviour<Character>.Instance.IsAlive)
		{
			return;
		}

		if (col.tag == "Player")
		{
			Die();
		}
	}

	private void Die()
	{
		// Cleared first, so a second trigger during the same break is ignored.
		m_alive = false;

		for(int i = 0; i < m_rigidbodies.Length; i++)
		{
			m_rigidbodies[i].isKinematic = false;
			// For example, m_destroyForceRight 5 and m_destroyForceUp 3 give an impulse of (5,3,0)
			// to every body.
			m_rigidbodies[i].AddForce(Vector3.right * m_destroyForceRight + Vector3.up * m_destroyForceUp, ForceMode.Impulse);
			m_rigidbodies[i].angularVelocity = new Vector3(0, 0, m_destroyAngularVelocity);
		}

		if (m_hitParticle)
		{
			Vector3 pos = transform.position;
			pos.y += m_hitParticleYOffset;

			Instantiate(m_hitParticle.gameObject, pos, Quaternion.identity);
		}
		if (m_destroyAudioClip)
		{
			SingletonBehaviour<AudioManager>.Instance.PlaySFX(m_destroyAudioClip, m_volume, 1f);
		}

		if(m_destroyOnTrigger)
		{
			// Destroying this object also removes its children, including any rigidbodies parented
			// beneath it.
			Destroy(this.gameObject);
		}
	}
}
