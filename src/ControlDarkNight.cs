/*
 * Fades this sprite's alpha toward 1 (dark) or 0 (clear), one speedColor step per frame, then runs
 * an optional callback. The first instance to Start becomes the static target of DarkNightStatic,
 * which only logs if none exists. With isStartNight set, Start fades to clear.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class ControlDarkNight : MonoBehaviour {
    [SerializeField]
    private float speedColor;
    private Coroutine corDarkNight;
    static ControlDarkNight instan;
    SpriteRenderer srThis;
    Color colorThis;

    [SerializeField]
    bool isStartNight = true;
    public static void DarkNightStatic(bool _isDark, System.Action _callBack = null) {
        if (instan) {
            instan.DarkNight(_isDark, _callBack);
        } else {
            Debug.Log("Chua Add Code DarkNight");
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        if (instan == null) {
            instan = this;
        }
        SetUp();
        if (isStartNight) {
            DarkNight(false, null);
        }
    }
    private void SetUp() {
        srThis = GetComponent<SpriteRenderer>();
        colorThis = srThis.color;
    }

    /// <summary>
    /// A new request stops the running fade, so the old callback is dropped and the new fade starts
    /// from the current alpha.
    /// </summary>
    public void DarkNight(bool _isDark, System.Action _callBack = null) {
        if (corDarkNight != null) {
            StopCoroutine(corDarkNight);
        }
        if (_isDark) {
            corDarkNight = StartCoroutine(DarkNightIE(1f, _callBack));
        } else {
            corDarkNight = StartCoroutine(DarkNightIE(0f, _callBack));
        }
    }

    /// <summary>
    /// Steps are per frame, not per second: with speedColor 0.05 a fade from 1 to 0 takes 20
    /// frames, and a speedColor of 0 never arrives, so the callback never runs. Only alpha changes;
    /// RGB comes from SetUp.
    /// </summary>
    IEnumerator DarkNightIE(float _cTarget, System.Action _callBack) {
        if (srThis == null) {
            SetUp();
        }
        float cCurrent = srThis.color.a;
        while (cCurrent != _cTarget) {
            cCurrent = Mathf.MoveTowards(cCurrent, _cTarget, speedColor);
            colorThis.a = cCurrent;
            srThis.color = colorThis;
            yield return null;
        }


        if (_callBack != null) {
            _callBack();
        }

    }

}
