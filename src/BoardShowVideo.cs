/*
 * Confirmation panel shown before a rewarded video. OnBoard fills it from a GiftVideo and shows
 * it, and Update watches for clicks on its Yes and No buttons. Yes passes the video to
 * AdColonyControllerB.instan.OkShow and hides the panel only from the finish callback, so the
 * panel stays up when the video is not watched to the end. No closes it at once with no reward. A
 * heart reward pauses the game while the panel is open, and either button then calls PauseGame
 * again with the same id.
 */
using UnityEngine;

public class BoardShowVideo : MonoBehaviour
{
    [SerializeField]
    private Camera camview;//Camera2D
    [SerializeField]
    private GameObject objBtnYes;
    [SerializeField]
    private GameObject objBtnNo;
    [SerializeField]
    private GameObject objParent;
    [SerializeField]
    private TextMesh texContent;
    [SerializeField]
    private TextMesh texGcoin;
    [SerializeField]
    private TextMesh texMoney;
    [SerializeField]
    private TextMesh texHeart;
    private System.Action callBack;
    /// <summary>
    /// Static flag other code can read while the panel waits for an answer. OnBoard sets it and
    /// either button clears it.
    /// </summary>
    public static bool isBoarVideoOn;
    bool isPause = false;//kiem tra xem co pause game chua;
    string idPauseWatchVideo = "idPauseWatchVideo";
    public void OnBoard(GiftVideo _gift, System.Action _callBack = null)
    {
        callBack = _callBack;
        // Reset first so that a panel reopened without a heart reward does not make a button call
        // PauseGame.
        isPause = false;
        // Every reward line starts hidden and only amounts above zero are shown; for example,
        // GiftVideo(0, 50) shows only the money line.
        texGcoin.gameObject.SetActive(false);
        texMoney.gameObject.SetActive(false);
        texHeart.gameObject.SetActive(false);
        //Set content for gift gcoin
        if (_gift.gcoin > 0)
        {
            texGcoin.gameObject.SetActive(true);
            texGcoin.text = _gift.gcoin.ToString();
        }
        if (_gift.money > 0)
        {
            texMoney.gameObject.SetActive(true);
            texMoney.text = _gift.money.ToString();
        }
        if (_gift.heart > 0)
        {
            isPause = true;
            ButtonGame.instan.PauseGame(idPauseWatchVideo);
            texHeart.gameObject.SetActive(true);
            texHeart.text = _gift.heart.ToString();
        }
        if (!_gift.isPlayAgain)
        {
            texContent.text = "View This Ad To Receive";
        }
        else
        {
            texContent.text = "View This Ad To Play Again";
        }
        isBoarVideoOn = true;

        objParent.SetActive(true);
    }
    RaycastHit2D ray;
    RaycastHit hit;
    private void Update()
    {
        if (!objParent.activeInHierarchy) return;
        if (Input.GetMouseButtonUp(0))
        {
            // Buttons are found with a 3D raycast from camview, so they need 3D colliders.
            Ray ray = camview.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit))
            {
                if (hit.collider.gameObject == objBtnYes)
                {
                    if (isPause)
                    {
                        ButtonGame.instan.PauseGame(idPauseWatchVideo);
                    }
                    // Cleared before the video starts, so a second Yes press while the panel is
                    // still up starts another video without calling PauseGame.
                    isPause = false;
                    isBoarVideoOn = false;
                    AdColonyControllerB.instan.OkShow(() =>
                    {
                        if (callBack != null)
                        {
                            callBack();
                        }
                        objParent.SetActive(false);
                    });
                }
                else if (hit.collider.gameObject == objBtnNo)
                {
                    if (isPause)
                    {
                        ButtonGame.instan.PauseGame(idPauseWatchVideo);
                    }
                    isPause = false;
                    isBoarVideoOn = false;
                    objParent.SetActive(false);
                }
            }
        }
    }
}
