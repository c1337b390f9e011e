/*
 * Applies the configured character action and force once, the first time an object tagged Player
 * enters the trigger.
 */
using UnityEngine;
#pragma warning disable 0649

public class AutoCollectible : MonoBehaviour
{
    public Character.Action m_action;
    public Vector3 m_force;

    bool m_collected;

    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player" && !m_collected)
        {
            m_collected = true;

            SingletonBehaviour<Character>.Instance.ApplyAction(m_action, m_force);
        }
    }
}
