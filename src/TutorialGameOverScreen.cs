/*
 * Empty Start and Update; the component holds no state and does nothing.
 */
using UnityEngine;

public class TutorialGameOverScreen : MonoBehaviour
{
    void Start ()
    {
	}

    void Update()
    {
    }
}
