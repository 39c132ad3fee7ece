// Stand-in for the rewarded-video service (the one AdColonyControllerB's game id and test mode belong to):
// configured with the app's id it is ready at once, and a shown video plays to its end.
using System;
using UnityEngine;

namespace RewardedVideo
{
    public static class VideoService
    {
        private static bool configured;

        public static void Configure(string appId, bool testMode)
        {
            configured = true;
            Host.Out.WriteLine("video service ready" + (testMode ? " (test mode)" : ""));
        }

        public static bool IsReady()
        {
            return configured;
        }

        // Plays a video; onFinished(true) when it was watched to the end, false when none could play.
        public static void Show(Action<bool> onFinished)
        {
            if (!configured)
            {
                Host.Out.WriteLine("video not ready");
                if (onFinished != null)
                {
                    onFinished(false);
                }
                return;
            }
            Host.Out.WriteLine("video shown");
            if (onFinished != null)
            {
                onFinished(true);
            }
        }
    }
}
