/*
 * Makes a placement marker follow the mouse through the "CameraZoomMove" camera, then on
 * left-button release either places the prepared objOn object or just hides the marker. The
 * first-frame position is kept so that a release within 0.5 units of it counts as a cancel. Every
 * frame passes false to ButtonGame.SetTimeScaleWhenPutObj, and the release frame passes true. In
 * the map 1 tutorial, only the item that Tutorial.itemClick asks for can be placed, and placing it
 * moves the tutorial on.
 */
using UnityEngine;

public class BombCalledFirst : MonoBehaviour
{
    public delegate void CheckMoveObj();
    /// <summary>
    /// Optional callback run just before objOn is placed; when it is null the call is skipped.
    /// </summary>
    public CheckMoveObj checkMoveObjDelegate;
    [SerializeField]
    private GameObject  objOn;
    [SerializeField]
    private AudioClip clipPutBomb;
    private Camera cameraZoomMove;
    private Vector3 mousePosition;//vị trí trỏ chuột

    private Vector3 posAppear;// vị trí trỏ chuột ở khung hình đầu tiên
    /// <summary>
    /// Cleared on the first Update so that posAppear keeps the spawn point and is not overwritten
    /// later.
    /// </summary>
    private bool isFist = true;
    void Start()
    {
        // Update reads this camera, so Start must have run before the first Update.
        cameraZoomMove = Camera.main.gameObject.transform.FindChild("CameraZoomMove").gameObject.GetComponent<Camera>();
    }
    // Update is called once per frame
    void Update()
    {
        mousePosition = cameraZoomMove.ScreenToWorldPoint(Input.mousePosition);
        // z is zeroed so the marker sits on the 2D plane and the distance check compares only x
        // and y.
        mousePosition.z = 0;
        transform.position = mousePosition;
        if (isFist)
        {
            posAppear = transform.position;
            posAppear.z = 0;
            isFist = false;
        }
        if (Input.GetMouseButtonUp(0))
        {

            ButtonGame.instan.SetTimeScaleWhenPutObj(true);
            // Example: appear at (0,0) and release at (0.3,0.3), distance about 0.42, so this
            // cancels; release at (0.4,0.4), about 0.57, so this places.
            if (Vector2.Distance(posAppear, transform.position) > 0.5f)
            {
                //Tutorial
                if (GameController.instan.mapIndex == 1 && !Tutorial.instan.isTutorialFinish)
                {
                    // In the tutorial, nothing is placed unless objOn's name matches the requested
                    // item; the marker still deactivates below.
                    if (Tutorial.instan.itemClick == (int)TypeItemUpgrade.SheldFCMelee)
                    {
                        if (objOn.name == "Item1")
                        {
                            if (checkMoveObjDelegate != null)
                            {
                                checkMoveObjDelegate();
                            }
                            SoundManager.instan.PlaySingle(clipPutBomb);
                            objOn.SetActive(true);
                            objOn.transform.SetParent(null);
                            Tutorial.instan.ClickIndex(TypeTutorial.ChoseItem1ed);
                        }
                    }
                    else if (Tutorial.instan.itemClick == (int)TypeItemUpgrade.SheldFCRangeDamage)
                    {
                        if (objOn.name == "Item2")
                        {
                            if (checkMoveObjDelegate != null)
                            {
                                checkMoveObjDelegate();
                            }
                            SoundManager.instan.PlaySingle(clipPutBomb);
                            objOn.SetActive(true);
                            objOn.transform.SetParent(null);
                            Tutorial.instan.ClickIndex(TypeTutorial.ChoseItem2ed);
                        }
                    }



                }
                else
                {
                    if (checkMoveObjDelegate != null)
                    {
                        checkMoveObjDelegate();
                    }
                    SoundManager.instan.PlaySingle(clipPutBomb);
                    objOn.SetActive(true);
                    objOn.transform.SetParent(null);
                }

                // Reached after any drop farther than 0.5 units, whether or not anything was
                // placed, which ends the drag.
                gameObject.SetActive(false);


            }
            else
            {
                gameObject.SetActive(false);
            }
        }
        else
        {
            ButtonGame.instan.SetTimeScaleWhenPutObj(false);
        }


    }
}
