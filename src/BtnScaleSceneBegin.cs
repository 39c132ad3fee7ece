/*
 * Chooses which of two scale objects to show. On any day but Sunday objScale1 is active. On Sunday
 * objScale2 shows, and a CountTime countdown runs toward a target built from the game clock. When
 * the countdown ends it swaps back to objScale1.
 */
using System;
using UnityEngine;

public class BtnScaleSceneBegin : MonoBehaviour
{
    [SerializeField]
    GameObject objScale1, objScale2;
    [SerializeField]
    CountTime countTime;
    string idTimeTarget = "idTimeTargetScale";
    // Start is called before the first frame update
    void Start()
    {
        DateTime dateTimeNow = DateTime.Now;
        if(dateTimeNow.DayOfWeek != DayOfWeek.Sunday) {
            objScale1.SetActive(true);
            objScale2.SetActive(false);
        } else {
            IntityTime now = TimeInGame.GetTimeNow();
            // The game time is truncated to 00:00:00 before IntityTime(1, 0, 0, 0) is added, so
            // the target does not depend on the hour the scene opened.
            now.hour = 0;
            now.minute = 0;
            now.second = 0;
            IntityTime timeTarget = TimeInGame.GetTimePlus(now, new IntityTime(1, 0, 0, 0));
            TimeInGame.SetTimeTarget(idTimeTarget, timeTarget);
            countTime.StartCountTime(idTimeTarget, ()=> {
                objScale1.SetActive(true);
                objScale2.SetActive(false);
            });
            objScale1.SetActive(false);
            objScale2.SetActive(true);
           }
    }

    
}
