using System;
using UnityEngine;

/// <summary>
/// Counts down on its own TextMesh ("hh:mm:ss") to a target saved with TimeInGame, then calls back
/// once. It counts in real seconds, so it goes on while the game is paused.
/// </summary>
public class CountTime : MonoBehaviour
{
    TextMesh texTime;
    float timeEnd;
    Action onEnd;
    bool isCounting;

    public void StartCountTime(string idTimeTarget, Action onEndCount)
    {
        texTime = GetComponent<TextMesh>();
        timeEnd = Time.realtimeSinceStartup + TimeInGame.GetTimeRemain(idTimeTarget);
        onEnd = onEndCount;
        isCounting = true;
        DisplayTime();
    }

    void Update()
    {
        if (isCounting)
        {
            DisplayTime();
        }
    }

    void DisplayTime()
    {
        float remain = timeEnd - Time.realtimeSinceStartup;
        texTime.text = new TimeMobie((long)Mathf.Ceil(Mathf.Max(0, remain))).ToString();
        if (remain <= 0)
        {
            isCounting = false;
            if (onEnd != null)
            {
                onEnd();
            }
        }
    }
}
