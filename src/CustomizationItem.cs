/*
 * A hat or trail prefab part whose child particle systems are stopped at Start. They are played by
 * StartRun and stopped by Stop, as CharacterCustomization forwards those calls.
 */
using UnityEngine;

public class CustomizationItem : MonoBehaviour
{
	public enum ItemType
	{
		Hat,
		Trail
	}

	public ItemType m_type;

	private ParticleSystem[] m_particles;

	private void Start()
	{
		// StartRun and Stop rely on this array, so they need Start to have run first.
		m_particles = GetComponentsInChildren<ParticleSystem>();
		for(int i = 0; i < m_particles.Length; i++)
		{
			m_particles[i].Stop();
		}
	}

	public void StartRun()
	{
		for (int i = 0; i < m_particles.Length; i++)
		{
			m_particles[i].Play();
		}
	}

	public void Stop()
	{
		for (int i = 0; i < m_particles.Length; i++)
		{
			m_particles[i].Stop();
		}
	}
}
