/*
 * Sets the particle system's start color once at Start from the current palette, by OK or Perfect
 * kind. Later palette changes are not picked up.
 */
using UnityEngine;

public class CollectibleParticleEffect : MonoBehaviour
{
	public enum MyColor
	{
		OK,
		Perfect
	}

	public MyColor m_color;

	private ParticleSystem m_ps;

	private void Start()
	{
		m_ps = GetComponent<ParticleSystem>();

		// The main module is a handle onto the system, so setting startColor through this copy
		// changes the particles.
		var main = m_ps.main;

		if(m_color == MyColor.OK)
		{
			main.startColor = SingletonBehaviour<PaletteController>.Instance.m_currentPalette.CollectibleOKColor;
		}
		else if(m_color == MyColor.Perfect)
		{
			main.startColor = SingletonBehaviour<PaletteController>.Instance.m_currentPalette.CollectiblePerfectColor;
		}
	}
}
