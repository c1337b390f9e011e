/*
 * Breaks once when a living player enters the trigger. It spawns the destruction prefab, plays the
 * wood explosion, hides the listed visuals, shakes the camera and counts the break in save data.
 */
using UnityEngine;
#pragma warning disable 0649

public class BreakableObstacle : Obstacle
{
    public GameObject m_destructionPrefab;
    public Transform m_posNode;
    public GameObject[] m_visualsToHide;

    bool m_alive = true;

    void OnTriggerEnter(Collider col)
    {
        if (col.tag != "Player" || !SingletonBehaviour<Character>.Instance.IsAlive
            || !m_alive)
        {
            return;
        }

        // Cleared before the effects run, so any later trigger entry returns early.
        m_alive = false;

        Instantiate(m_destructionPrefab.gameObject, m_posNode.position, Quaternion.identity);

        SingletonBehaviour<AudioManager>.Instance.PlaySFX(SingletonBehaviour<AudioManager>.Instance.Clips.woodExplosion);

        for (int i = 0; i < m_visualsToHide.Length; i++)
        {
            m_visualsToHide[i].SetActive(false);
        }

        SingletonBehaviour<CameraFollow>.Instance.Shake(0.35f, 0.95f, 2);
        SaveData.SaveBuildingsBrokenCount();
    }
}
