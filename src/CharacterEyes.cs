/*
 * On death, waits 3 seconds and stops the eye particles, then fades the eye sprites for 2.5 s and
 * finally zeroes their color, alpha included.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CharacterEyes : MonoBehaviour
{
	public ParticleSystem[] m_particles;
	public SpriteRenderer[] m_eyes;

	public void Die()
	{
		StartCoroutine(DieSequence());
	}

	IEnumerator DieSequence()
	{
		yield return new WaitForSeconds(3);

		for(int i = 0; i < m_particles.Length; ++i)
		{
			m_particles[i].Stop();
		}

		float timer = 0;

		while (timer < 2.5f)
		{
			timer += Time.deltaTime;

			for(int i = 0; i < m_eyes.Length; ++i)
			{
				// The factor is applied per frame, so the fade depends on frame rate: about 150
				// frames at 60 fps leave 0.99^150 ≈ 0.22 of the color.
				m_eyes[i].color *= 0.99f;
			}

			yield return null;
		}

		for(int i = 0; i < m_eyes.Length; ++i)
		{
			m_eyes[i].color *= 0;
		}
	}
}
