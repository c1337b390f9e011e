/*
 * Keeps the sun at a fixed horizontal offset from the main camera each frame, leaving its height
 * and depth unchanged.
 */
using UnityEngine;

public class Sun : MonoBehaviour
{
    public float m_offset;
    void Update()
    {
        Vector3 newPos = transform.position;
        newPos.x = Camera.main.transform.position.x + m_offset;
        transform.position = newPos;
    }
}
