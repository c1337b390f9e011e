/*
 * When the player enters this trigger, the tutorial pauses and shows the prompt for m_type.
 * Destroying only this component leaves the object in place but stops it firing again.
 */
using UnityEngine;

public class TutorialCollectible : MonoBehaviour
{
    public enum Type
    {
        TapAnywhere,
        HitCenter,
        None,
    }
    public Type m_type;
    private void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player")
        {
            FindObjectOfType<TutorialLogic>().WaitForInput(m_type);
            Destroy(this);
        }
    }
}
