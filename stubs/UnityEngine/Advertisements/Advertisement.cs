// Stand-in for the engine's UnityEngine.Advertisements ads module (every ad is ready and ends at once).
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static ShowResult NextResult = ShowResult.Finished;

        /// <summary>
        /// Always true here, unlike Unity Ads, which waits until the placement has loaded.
        /// </summary>
        public static bool IsReady(string placementId)
        {
            return true;
        }

        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("Advertisement.Show " + placementId);
            ShowResult result = NextResult;
            NextResult = ShowResult.Finished;
            if (options != null && options.resultCallback != null)
                options.resultCallback(result);
        }
    }
}
