/*
 * Lays randomly chosen LevelObject prefabs end to end along x. Start places one object
 * immediately. StartGame then starts a coroutine that appends another every two seconds while the
 * character is alive. Each new object is positioned from the last entry of m_generatedObjects, so
 * that list must stay in placement order. m_disable turns both steps off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelGenerator : SingletonBehaviour<LevelGenerator>
{
    public bool m_disable;
    public LevelObject[] m_levelObjectPrefabs;
    private List<LevelObject> m_generatedObjects = new List<LevelObject>();

    private void Start()
    {
        if (m_disable) return;
        GameObject newObject = Instantiate(RandomLevelObject().gameObject, Vector3.zero, Quaternion.identity);
        Vector3 newPos = newObject.transform.position;
        // The first object's left edge sits 6 units right of the origin. With a radius of 4, its
        // centre lands at x 10.
        newPos.x += newObject.GetComponent<LevelObject>().m_radius + 6f;
        newObject.transform.position = newPos;
        m_generatedObjects.Add(newObject.GetComponent<LevelObject>());
    }
    public void StartGame()
    {
        if (m_disable) return;
        StartCoroutine(GenerateObjects());
    }
    IEnumerator GenerateObjects()
    {
        while(true)
        {
            if (!Character.Instance.IsAlive)
            {
                yield break;
            }
            GameObject newObject = Instantiate(RandomLevelObject().gameObject, Vector3.zero, Quaternion.identity);
            // Starting from the previous object's position copies its y and z, so only x advances.
            Vector3 newPos = m_generatedObjects[m_generatedObjects.Count - 1].transform.position;
            // Centres are spaced by the sum of both radii so the extents touch. For example, a
            // previous object at x 10 with radius 4 and a new one with radius 3 puts the new
            // centre at x 17.
            newPos.x += newObject.GetComponent<LevelObject>().m_radius + m_generatedObjects[m_generatedObjects.Count - 1].m_radius;
            newObject.transform.position = newPos;
            m_generatedObjects.Add(newObject.GetComponent<LevelObject>());
            yield return new WaitForSeconds(2f);
        }
    }

    LevelObject RandomLevelObject()
    {
        // The integer Range excludes its upper bound, so every prefab index can be chosen. An
        // empty array makes the index out of range.
        return m_levelObjectPrefabs[Random.Range(0, m_levelObjectPrefabs.Length)];
    }
}
