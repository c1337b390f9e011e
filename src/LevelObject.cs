/*
 * Holds the half-width LevelGenerator uses to butt objects together, and draws that extent in the
 * editor as a yellow horizontal line.
 */
using UnityEngine;

public class LevelObject : MonoBehaviour
{
    public float m_radius;
    private void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
        Vector3 sPos = transform.position;
        sPos.x -= m_radius;
        Vector3 ePos = transform.position;
        ePos.x += m_radius;
        Gizmos.DrawLine(sPos, ePos);
    }
}
