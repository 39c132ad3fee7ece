using System.Collections.Generic;
using Facebook.Unity;

/// <summary>
/// App events logged to Facebook.
/// </summary>
public static class FBAppEvents
{
    /// <summary>
    /// The score is the highest map reached, so it is logged as the level achieved (the SDK's
    /// AppEventName.AchievedLevel with AppEventParameterName.Level).
    /// </summary>
    public static void GameComplete(int score)
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters["fb_level"] = score.ToString();
        FB.LogAppEvent("fb_mobile_level_achieved", score, parameters);
    }
}
