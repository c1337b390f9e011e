/*
 * Plays the attached particle system on Start, then polls every frame and destroys the object once
 * the system reports it is no longer playing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DestroyParticleAfterFinish : MonoBehaviour
{
	private ParticleSystem m_ps;

	private void Start()
	{
		m_ps = GetComponent<ParticleSystem>();
		m_ps.Play();
		StartCoroutine(WaitAndKill());
	}

	IEnumerator WaitAndKill()
	{
		while(m_ps.isPlaying)
		{
			yield return null;
		}
		Destroy(this.gameObject);
	}
}
