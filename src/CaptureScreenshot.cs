/*
 * Captures the full screen into a reusable texture. TakeScreenshot turns on a dedicated camera and
 * runs a nested capture coroutine that reads the rendered frame into Screenshot, then turns the
 * camera off again. The texture is created on first use and only resized after that.
 */
using System.Collections;
using UnityEngine;

public class CaptureScreenshot : SingletonBehaviour<CaptureScreenshot>
{
    public Camera m_screenshotCamera;

    public Texture2D Screenshot { get; private set; }

    private void Start()
    {
        // The camera stays off except while a capture is running.
        m_screenshotCamera.gameObject.SetActive(false);
    }

    public void TakeScreenshot()
    {
        StartCoroutine(ScreenshotRoutine());
    }

    IEnumerator ScreenshotRoutine()
    {
        m_screenshotCamera.gameObject.SetActive(true);

        // Keeps the screenshot camera active until the nested capture coroutine has read the frame.
        yield return Capture();
        
        m_screenshotCamera.gameObject.SetActive(false);
    }

    Coroutine Capture()
    {
        return StartCoroutine(Capture(new Rect(0.0f, 0.0f, Screen.width, Screen.height), 0, 0));
    }

    IEnumerator Capture(Rect source, int destX, int destY)
    {
        yield return new WaitForEndOfFrame();

        // Texture size is the offset plus the source size, so a 1920x1080 screen read at 0,0 gives
        // a 1920x1080 texture.
        int texWidth = destX + Mathf.RoundToInt(source.width);
        int texHeight = destY + Mathf.RoundToInt(source.height);

        if (Screenshot == null)
        {
            Screenshot = new Texture2D(texWidth, texHeight, TextureFormat.RGB24, false);
        }
        else if (Screenshot.width != texWidth || Screenshot.height != texHeight)
        {
            Screenshot.Resize(texWidth, texHeight);
        }
        
        // Waiting for end of frame means rendering has finished, so the pixels read are of the
        // completed frame.
        yield return new WaitForEndOfFrame();
        
        Screenshot.ReadPixels(source, destX, destY, false);
        Screenshot.Apply();
    }
}
