/*
 * Shows rewarded videos for the game. BoardShowVideo asks for one through ShowAdColony, and the
 * player's confirmation calls OkShow. Only a finished video pays out addDele and then the caller's
 * callback. Readiness can be checked two ways: one check stays closed until a time set in Start
 * has passed, the other asks the video service directly.
 */
using UnityEngine;

public class AdColonyControllerB : MonoBehaviour
{
    public delegate void AddDelegate();
    public AddDelegate addDele;
    [SerializeField]
    private BoardShowVideo boardShowVideo;
    [SerializeField]
    private string iosGameId;
    [SerializeField]
    private string androidGameId;
    [SerializeField]
    private bool enableTestMode;
    public static AdColonyControllerB instan;
    private string gameId;
    private System.Action actionWhenFinishVideo;
    private int addMoneyOrHell;
    // Use this for initialization
    void Start()
    {
        if (instan == null)
        {
            instan = this;
        }
        DontDestroyOnLoad(gameObject);
        // Keeps the timed readiness check closed for 68 seconds after this Start runs.
        SetTimeLoad(68);
        gameId = androidGameId;
        RewardedVideo.VideoService.Configure(gameId, enableTestMode);
    }
    public void ShowAdColony(GiftVideo _gift, System.Action _callBack = null)
    {
        boardShowVideo.OnBoard(_gift, _callBack);
    }
    /// <summary>
    /// The reward (addDele, then the callback) is given only for a video watched to the end;
    /// addDele is cleared after use so a later video does not pay it again.
    /// </summary>
    public void OkShow(System.Action _callBack = null)
    {
        actionWhenFinishVideo = _callBack;
        RewardedVideo.VideoService.Show((bool finished) =>
        {
            if (!finished) return;
            if (addDele != null) addDele();
            addDele = null;
            if (actionWhenFinishVideo != null) actionWhenFinishVideo();
        });
    }
    public void SetTimeLoad(float timeAdd)
    {
        timeLoadVideo = Time.time + timeAdd;
    }
    /// <summary>
    /// Static, so every instance shares this gate. Before any SetTimeLoad call, it opens once
    /// Time.time passes 100.
    /// </summary>
    static float timeLoadVideo = 100;
    public bool IsLoadVideoAdcolony()
    {
        if (Time.time > timeLoadVideo)
        {
            return RewardedVideo.VideoService.IsReady();
        }
        return false;
    }
    /// <summary>
    /// Lets callers without a reference ask whether a gift video is ready. Returns false when no
    /// instance has registered itself in Start.
    /// </summary>
    public static bool IsLoadVideoAdcolonyForGiftStatic()
    {
        if (instan != null)
        {
            return instan.IsLoadVideoAdcolonyForGift();
        }
        else
        {
            return false;
        }
    }
    public bool IsLoadVideoAdcolonyForGift()
    {
        return RewardedVideo.VideoService.IsReady();
    }
}
