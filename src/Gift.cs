using UnityEngine;

/// <summary>
/// The free gift map of the Menu: once its wait is over it pays GameData.xGcoin times the gcoin;
/// taking it starts the next wait, kept with TimeInGame under idTimeGift.
/// </summary>
public class Gift : MonoBehaviour
{
    public static Gift instan;

    [SerializeField]
    TextMesh texTimeRemain;
    /// <summary>
    /// Seconds between two gifts.
    /// </summary>
    [SerializeField]
    int timeWait = 4 * 3600;
    /// <summary>
    /// Seconds that DegreaseTimeWait takes off the wait.
    /// </summary>
    [SerializeField]
    int timeDegrease = 3600;

    const string idTimeGift = "idTimeTargetGift";

    void Awake()
    {
        if (instan == null)
        {
            instan = this;
        }
    }

    /// <summary>
    /// The multiplier applies only to a gift that is ready; while waiting the next map pays x1.
    /// </summary>
    public void SetXGcoin(int x)
    {
        GameData.xGcoin = TimeInGame.GetTimeRemain(idTimeGift) > 0 ? 1 : x;
    }

    public TimeMobie GetTimeRemain()
    {
        return new TimeMobie(TimeInGame.GetTimeRemain(idTimeGift));
    }

    /// <summary>
    /// The next gift is ready in this many seconds; a negative value (callers pass -9999) means the
    /// full timeWait.
    /// </summary>
    public void NextTimeTarget(int second)
    {
        if (second < 0)
        {
            second = timeWait;
        }
        TimeInGame.SetTimeTarget(idTimeGift, TimeInGame.GetTimePlus(TimeInGame.GetTimeNow(), new IntityTime(0, 0, 0, second)));
    }

    public void DegreaseTimeWait()
    {
        NextTimeTarget((int)System.Math.Max(0, TimeInGame.GetTimeRemain(idTimeGift) - timeDegrease));
    }

    /// <summary>
    /// Shows the wait left, or nothing once the gift is ready.
    /// </summary>
    public void DisplayTexTimeRemain()
    {
        long remain = TimeInGame.GetTimeRemain(idTimeGift);
        texTimeRemain.text = remain > 0 ? new TimeMobie(remain).ToString() : string.Empty;
    }
}
