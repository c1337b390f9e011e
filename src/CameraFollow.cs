/*
 * Moves the camera rig after the character each frame and can shake the child camera. Update eases
 * the rig toward the target plus a fixed offset, with separate smoothing per axis. Unless it is a
 * level camera, Update also narrows the main camera's field of view as the target rises. It
 * optionally aims at a look point that climbs half as fast as the target. Everything freezes once
 * the game is over.
 */
using UnityEngine;
using System.Collections;
#pragma warning disable 0649

public class CameraFollow : SingletonBehaviour<CameraFollow>
{
    Transform m_target;
    public float m_smoothX = 5;
    public float m_smoothY = 1;
    public Vector3 m_targetOffset;
    Vector3 m_targetOffsetActual;
    public bool m_levelCamera;
    public bool m_lookAtTarget = true;

    public Vector3 m_offset;
    Vector3 m_offsetActual;
    float m_defaultFov;

    Camera m_camera;
    Coroutine m_shakeRoutine;

    void Start()
    {
        m_camera = GetComponentInChildren<Camera>();
        m_target = SingletonBehaviour<Character>.Instance.transform;

        if(!m_levelCamera)
        {
            Vector3 v = transform.position;
            // Non-level cameras start at a random height between -0.5 and 2, and Update then eases
            // them toward the target.
            v.y = Random.Range(-0.5f, 2);
            transform.position = v;
        }


        m_defaultFov = Camera.main.fieldOfView;

        // The offsets are copied only here, so changing m_offset later has no effect; the y of the
        // target offset is recomputed every frame.
        m_offsetActual = m_offset;
        m_targetOffsetActual = m_targetOffset;
    }

    void Update()
    {
        if (SingletonBehaviour<GameManager>.Instance.State == GameState.GameOver)
        {
            return;
        }

        if (!m_levelCamera)
        {
            // Field of view drops one degree per unit of target height: a default of 60 with the
            // target at y 3 gives 57.
            Camera.main.fieldOfView = m_defaultFov - m_target.position.y * 1;
        }

        // Subtracting half the target's height means the look point (target y plus this offset)
        // rises only half as fast as the target.
        m_targetOffsetActual.y = m_targetOffset.y - m_target.position.y * 0.5f;

        Vector3 t = transform.position;

        // Each frame covers smooth × deltaTime of the remaining gap: with m_smoothX 5 at 0.02 s
        // that is 10%, so the camera trails and settles rather than snapping.
        t.x = Mathf.Lerp(transform.position.x, m_target.position.x + m_offsetActual.x, m_smoothX * Time.deltaTime);
        t.y = Mathf.Lerp(transform.position.y, m_target.position.y + m_offsetActual.y, m_smoothY * Time.deltaTime);
        t.z = Mathf.Lerp(transform.position.z, m_target.position.z + m_offsetActual.z, 3 * Time.deltaTime);

        transform.position = t;

        if (m_lookAtTarget)
        {
            Vector3 targetPos = m_target.position + m_targetOffsetActual;
            transform.LookAt(targetPos);
        }
    }

    public void Shake(float power, float damper, float time)
    {
        if (m_shakeRoutine != null)
        {
            StopCoroutine(m_shakeRoutine);
        }

        m_shakeRoutine = StartCoroutine(ShakeCamera(power, damper, time));
    }

    IEnumerator ShakeCamera(float power, float damper, float time)
    {
        float timer = 0;
        float damp = 1;

        Vector3 originalCamPos = m_camera.transform.localPosition;

        while (timer < 1)
        {
            timer += Time.deltaTime / time;
            // Damp shrinks geometrically: with damper 0.95 it falls to about 0.36 after 20 frames,
            // fading the jitter.
            damp *= damper;
            float x = Random.Range(-power, power) * damp;
            float y = Random.Range(-power, power) * damp;
            float z = Random.Range(-power, power) * damp;
            m_camera.transform.localPosition = new Vector3(m_camera.transform.localPosition.x + x, m_camera.transform.localPosition.y + y, m_camera.transform.localPosition.z + z);
            // Blending toward the original position by timer pulls the camera home as the shake
            // ends; the final assignment removes any leftover offset.
            m_camera.transform.localPosition = Vector3.Lerp(m_camera.transform.localPosition, originalCamPos, timer);

            yield return null;
        }

        m_camera.transform.localPosition = originalCamPos;
    }
}
