/*
 * Jumps the object's default animation clip to a random start time, desynchronising copies.
 */
using UnityEngine;

public class AnimationStartTimeOffset : MonoBehaviour {

    Animation m_anim;

	// Use this for initialization
	void Start ()
    {
        m_anim = GetComponent<Animation>();
        AnimationState state = m_anim[m_anim.clip.name];
        state.time = Random.Range(0.0f, state.length);
	}
}
