/*
 * Shows or hides the popup by toggling its content object.
 */
using UnityEngine;

public class RateThisAppPopup : MonoBehaviour
{
    public GameObject m_content;

    public void Open()
    {
        m_content.SetActive(true);
    }

    public void Close()
    {
        m_content.SetActive(false);
    }
}
