// Stand-in for Unity's ad service, which is not rebuilt: a video is always ready and reports that it
// was watched to the end; only a test's own call can make it not ready, or report Skipped or Failed.
using System;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Tests")]

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions { public Action<ShowResult> resultCallback; }

    public static class Advertisement
    {
        internal static bool ready = true;
        internal static ShowResult result = ShowResult.Finished;

        public static bool IsReady(string placementId) => ready;

        public static void Show(string placementId, ShowOptions options)
        {
            Console.WriteLine("[ad] " + placementId + " video: " + result);
            options.resultCallback(result);
        }
    }
}
