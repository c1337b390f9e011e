/*
 * Hide deactivates the whole star; ShowStar swaps the empty star for the filled one.
 */
using UnityEngine;

public class UILevelStar : MonoBehaviour
{
    public GameObject m_emptyStar;
    public GameObject m_star;

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void ShowStar()
    {
        m_emptyStar.SetActive(false);
        m_star.SetActive(true);
    }
}
