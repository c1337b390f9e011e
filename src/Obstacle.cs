/*
 * Optional obstacles deactivate themselves at start with even odds, since Range(0, 2) returns 0 or
 * 1.
 */
using UnityEngine;

public class Obstacle : MonoBehaviour
{
    public bool m_optional;

    private void Start()
    {
        if (m_optional)
        {
            int rnd = Random.Range(0, 2);
            if (rnd == 1)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
