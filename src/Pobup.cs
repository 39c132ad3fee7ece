using System.Collections;
using UnityEngine;

/// <summary>
/// The popups of the Menu and GamePlay: "no internet", and the mission, which is to win the map
/// GameState keeps as the target. At a level's end it raises the highest unlocked map and moves
/// the mission on.
/// </summary>
public class Pobup : MonoBehaviour
{
    /// <summary>
    /// Why SetStarMission is called: the map was lost, or it was left before its end.
    /// </summary>
    public const int youLose = 0;
    public const int mapNotMax = 1;

    public static Pobup instan;

    [SerializeField]
    GameObject objPobupInternet;
    /// <summary>
    /// GamePlay's mission popup; the Menu shows texMission on its own and needs none.
    /// </summary>
    [SerializeField]
    GameObject objPobupMission;
    /// <summary>
    /// Must not be on this object: the flicker switches its object off and on.
    /// </summary>
    [SerializeField]
    TextMesh texMission;
    [SerializeField]
    float timeDisplayPobup = 2;

    Coroutine corPobupInternet, corPobupMission, corFlicker;

    void Awake()
    {
        if (instan == null)
        {
            instan = this;
        }
    }

    void Start()
    {
        DisplayTextMission();
    }

    /// <summary>
    /// Real seconds, so the popup also goes away while the game is paused.
    /// </summary>
    public void DisplayPobupInternet()
    {
        DisplayForAWhile(objPobupInternet, ref corPobupInternet);
    }

    public void DisplayPobupMission()
    {
        DisplayTextMission();
        objPobupMission.SetActive(true);
    }

    public void OffPobopUp()
    {
        objPobupMission.SetActive(false);
    }

    public void FlickerTextMission()
    {
        if (corFlicker != null)
        {
            StopCoroutine(corFlicker);
        }
        corFlicker = StartCoroutine(FlickerText());
    }

    /// <summary>
    /// A win at the highest unlocked map unlocks the next one, up to the last map (the entry before
    /// the bonus map in GameController.objectMap); winning the target sets the next map as target.
    /// </summary>
    public void SetAddMap(int map)
    {
        int mapLast = GameController.instan.objectMap.Length - 1;
        if (map >= GameState.GetMapMax() && map < mapLast)
        {
            GameState.SetMapMax(map + 1);
        }
        if (map >= GameState.GetMapTarget(DisplayTextMission))
        {
            GameState.SetMapTarget(Mathf.Min(map + 1, mapLast));
        }
    }

    /// <summary>
    /// The level ended without a win (youLose or mapNotMax): the mission stays, and the popup
    /// shows it again for a while, saying so after a loss.
    /// </summary>
    public void SetStarMission(int typeEnd)
    {
        DisplayTextMission();
        if (typeEnd == youLose)
        {
            texMission.text = "YOU LOSE! " + texMission.text;
        }
        DisplayForAWhile(objPobupMission, ref corPobupMission);
    }

    void DisplayTextMission()
    {
        texMission.text = "MISSION: WIN MAP " + GameState.GetMapTarget(DisplayTextMission);
    }

    void DisplayForAWhile(GameObject obj, ref Coroutine cor)
    {
        if (cor != null)
        {
            StopCoroutine(cor);
        }
        cor = StartCoroutine(OnOffPobup(obj));
    }

    IEnumerator OnOffPobup(GameObject obj)
    {
        obj.SetActive(true);
        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(timeDisplayPobup));
        obj.SetActive(false);
    }

    /// <summary>
    /// Three blinks of 0.1 real seconds off and on; the text ends shown.
    /// </summary>
    IEnumerator FlickerText()
    {
        for (int i = 0; i < 6; i++)
        {
            texMission.gameObject.SetActive(i % 2 == 1);
            yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.1f));
        }
    }
}
