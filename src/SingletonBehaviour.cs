using UnityEngine;

/// <summary>
/// One registered instance per type. Until Awake registers it, Instance answers the scene's active
/// object of that type.
/// </summary>
public class SingletonBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    static T m_instance;

    public static T Instance
    {
        get
        {
            if (m_instance == null)
            {
                return FindObjectOfType<T>();
            }

            return m_instance;
        }
    }

    public virtual void Awake()
    {
        m_instance = this as T;
    }
}
