/*
 * Gives the object one random animation speed at start, applied to its Animator if present,
 * otherwise to every state of its Animation.
 */
using UnityEngine;

[DisallowMultipleComponent]
[RequireComponent(typeof(Animation))]

public class VariateAnimationSpeed : MonoBehaviour {

    public float m_baseSpeed;
    public float m_variation;

    void Start() {
        // Base 1 and variation 0.2 give a speed between 0.8 and 1.2.
        float finalSpeed = Random.Range(m_baseSpeed - m_variation, m_baseSpeed + m_variation);
        if (gameObject.GetComponent<Animator>() != null)
        {
            Animator anim = gameObject.GetComponent<Animator>();
            anim.speed = finalSpeed;
        }
        else if (gameObject.GetComponent<Animation>() != null)
        {
            Animation anim = gameObject.GetComponent<Animation>();
            foreach (AnimationState state in anim)
            {
                state.speed = finalSpeed;
            }
        }
    }

}
