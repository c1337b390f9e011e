using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Black overlay that fades in, loads a scene, fades out and then destroys itself.
/// </summary>
public class LoadingScreen : MonoBehaviour
{
    #region Public fields

    // The time each fade takes
    public float m_fadeTime;

    public Image m_image;

    public GameObject m_indicator;
    #endregion

    #region Private fields

    string m_scene;

    #endregion

    #region Monobehaviour methods

    void Start()
    {
        // Kept alive across the scene load so that the fade-out can run in the new scene.
        DontDestroyOnLoad(gameObject);
    }

    #endregion

    #region Public methods

    // Fade out, load the given scene and fade back in
    public void StartLoad(string scene)
    {
        m_scene = scene;
        StartCoroutine(ColorChangeSequence());
    }
    #endregion

    #region Coroutines
    // Lerp the fade between given alphas
    IEnumerator ColorChangeSequence()
    {
        // Disable the indicator
        m_indicator.SetActive(false);

        // The loading indicator appears only on Android.
        if (Application.platform == RuntimePlatform.Android)
        {
            // Show the indicator
            m_indicator.SetActive(true);
        }

        float time = 0;
        while (time < 1f)
        {
            // Lerp
            float alpha = Mathf.Lerp(0f, 1f, time);

            Color colorToSet = Color.black;
            colorToSet.a = alpha;

            // Set color accordingly
            m_image.color = colorToSet;

            // Advance time
            time += Time.deltaTime / m_fadeTime;

            yield return null;
        }

        // Forces full opacity before loading, because the loop stops at an alpha just under 1.
        Color endColor = Color.black;
        endColor.a = 1;

        // Set to final color
        m_image.color = endColor;

        SceneHandler.LoadScene(m_scene);

        // Waits one frame after the load call before the indicator is hidden and the fade-out
        // begins.
        yield return null;

        m_indicator.SetActive(false);

        // Reset timer
        time = 0;

        while (time < 1f)
        {
            // Lerp
            float alpha = Mathf.Lerp(1f, 0f, time);

            Color colorToSet = Color.black;
            colorToSet.a = alpha;

            // Set color accordingly
            m_image.color = colorToSet;

            // Advance time
            time += Time.deltaTime / m_fadeTime;

            yield return null;
        }

        // Destroy this screen
        Destroy(gameObject);
    }
    #endregion
}
