/*
 * Draws a preview in edit mode. Each frame it plots into the LineRenderer the predicted path of
 * whichever of LevelCollectible, AutoCollectible or Collectible is attached, checked in that
 * order, starting from its m_force. In play mode, or outside the Windows editor, Start removes
 * both the LineRenderer and this component.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RenderTrajectory : MonoBehaviour
{
    LineRenderer m_lineRenderer;
    public int m_numSteps = 20;

    void Start()
    {
        m_lineRenderer = GetComponent<LineRenderer>();

        // ExecuteInEditMode makes Start run in the editor as well, so only editing on Windows
        // keeps the preview.
        if(Application.isPlaying || Application.platform != RuntimePlatform.WindowsEditor)
        {
            Destroy(m_lineRenderer);
            Destroy(this);
        }
    }

    void Update()
    {
        // Destroy is deferred to the end of the frame, so this guard stops the first play-mode
        // Update from drawing.
        if (Application.isPlaying) return;

        m_lineRenderer = GetComponent<LineRenderer>();
        LevelCollectible lc = GetComponent<LevelCollectible>();
        AutoCollectible ac = GetComponent<AutoCollectible>();
        Collectible c = GetComponent<Collectible>();
        if (lc)
        {
            int numSteps = m_numSteps;
            // The step is the inverse of the force magnitude. A force of 10 gives 0.1 s steps, so
            // 20 points cover times 0 to 1.9 s.
            float timeDelta = 1.0f / lc.m_force.magnitude;
            m_lineRenderer.numPositions = numSteps;

            Vector3 pos = transform.position;
            Vector3 vel = lc.m_force;
            for (int i = 0; i < numSteps; ++i)
            {
                m_lineRenderer.SetPosition(i, pos);
                // Position adds velocity times step plus gravity times step squared; with a 0.1
                // step and gravity of -9.81 the drop term is -0.0981. Velocity then gains gravity
                // plus one unit up, times the step.
                pos += vel * timeDelta + Physics.gravity * timeDelta * timeDelta;
                vel += (Physics.gravity + Vector3.up) * timeDelta;
            }
        }
        else if (ac)
        {
            // Same integration as above, using AutoCollectible's force.
            int numSteps = m_numSteps;
            float timeDelta = 1.0f / ac.m_force.magnitude;
            m_lineRenderer.numPositions = numSteps;

            Vector3 pos = transform.position;
            Vector3 vel = ac.m_force;
            for (int i = 0; i < numSteps; ++i)
            {
                m_lineRenderer.SetPosition(i, pos);
                pos += vel * timeDelta + Physics.gravity * timeDelta * timeDelta;
                vel += (Physics.gravity + Vector3.up) * timeDelta;
            }
        }
        else if (c)
        {
            // Same integration, using Collectible's force.
            int numSteps = m_numSteps;
            float timeDelta = 1.0f / c.m_force.magnitude;
            m_lineRenderer.numPositions = numSteps;

            Vector3 pos = transform.position;
            Vector3 vel = c.m_force;
            for (int i = 0; i < numSteps; ++i)
            {
                m_lineRenderer.SetPosition(i, pos);
                pos += vel * timeDelta + Physics.gravity * timeDelta * timeDelta;
                vel += (Physics.gravity + Vector3.up) * timeDelta;
            }
        }
    }
}
