/*
 * Plays the gravel particle effect whenever an animation event calls Step.
 */
using UnityEngine;
#pragma warning disable 0649

public class AnimationEvents : MonoBehaviour
{
    public ParticleSystem m_gravelParticle;

	public void Step ()
    {
        m_gravelParticle.Play();
	}
}
