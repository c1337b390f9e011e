/*
 * Spins the object about its local z axis at m_speed degrees per second, independent of frame
 * rate.
 */
using UnityEngine;

public class RotateOverTime : MonoBehaviour
{
    public float m_speed;
    private void Update()
    {
        Vector3 euler = transform.localEulerAngles;
        euler.z += m_speed * Time.deltaTime;
        transform.localEulerAngles = euler;
    }
}
