// Stand-in for the Unity Ads service (UnityEngine.Advertisements): no ad is shown; each call prints it,
// and a shown ad reports that it finished.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static void Show(string placementId, ShowOptions showOptions)
        {
            Console.WriteLine("ad " + placementId);
            showOptions.resultCallback(ShowResult.Finished);
        }

        public static class Banner
        {
            public static void Show(string placementId) => Console.WriteLine("banner shown " + placementId);
            public static void Hide(string placementId) => Console.WriteLine("banner hidden " + placementId);
        }
    }
}
