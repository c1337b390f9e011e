/*
 * Scrolls the material's main texture horizontally by m_speed per second of game time. Every
 * renderer using this material moves together.
 */
using UnityEngine;

public class ShaderOffsetOverTime : MonoBehaviour
{
    public Material m_material;
    public float m_speed;

    void Update()
    {
        float newOffset = Time.time * m_speed;
        m_material.SetTextureOffset("_MainTex", new Vector3(newOffset, 0));
    }
}
