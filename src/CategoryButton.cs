/*
 * Switches a button between two looks by activating one content object and deactivating the other.
 */
using UnityEngine;

public class CategoryButton : MonoBehaviour
{
    public GameObject m_contentOff;
    public GameObject m_contentOn;

    public void SwitchOn()
    {
        m_contentOff.SetActive(false);
        m_contentOn.SetActive(true);
    }

    public void SwitchOff()
    {
        m_contentOff.SetActive(true);
        m_contentOn.SetActive(false);
    }
}
