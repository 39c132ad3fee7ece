/*
 * Makes a fire cracker placement marker follow the mouse through the "CameraZoomMove" camera, and
 * tints its range sprite red or white to show whether the spot is valid. Start shows the placement
 * land through EnemyMoveController, and every release hides it again and destroys the marker. A
 * valid drop needs a collider from layerMaskForbid within radius, no 3D collider on the
 * "FireCreacker" layer within radius, and a drag of more than 0.5 units. A placed cracker and its
 * effect move under the marker's parent, so they outlive the marker. Start, Update and
 * CallFireCreack are virtual so subclasses can change these steps.
 */
using UnityEngine;

public class FireCreackerCalledFirst : MonoBehaviour
{
    public delegate void CheckMoveObj();
    public CheckMoveObj checkMoveObjDelegate;
    [SerializeField]
    private AudioClip clipPut;
    [SerializeField]
    protected GameObject fireCreackObject;

    [SerializeField]
    protected GameObject fireCreackSphere;//tần phạm vi
    [SerializeField]
    private float radius;



    protected Camera cameraZoomMove;

    [SerializeField]
    private GameObject fireCreackEffect;
    [SerializeField]
    private LayerMask layerMaskForbid;


    protected Vector3 posAppear;
    protected Vector3 mousePosition; //vị trí trỏ chuột
    private Collider2D colliLandPutFireCracker;
    protected bool isFist = true;

    /// <summary>
    /// Static, so every marker shares it; for example the third placement is named "FireCreacker3".
    /// </summary>
    private static int numberFireCracker = 0;

    protected virtual void Start()
    {
        EnemyMoveController.instan.OnOffLandPutFireCracker(true);
        cameraZoomMove = Camera.main.gameObject.transform.FindChild("CameraZoomMove").gameObject.GetComponent<Camera>();

        // On map 1 the hand hint is hidden here and may be shown again on a release with no land
        // under the marker.
        if (GameController.instan.mapIndex == 1)
        {
            GameController.instan.OffHandTest();
        }

    }
    // Update is called once per frame
    protected virtual void Update()
    {
        mousePosition = cameraZoomMove.ScreenToWorldPoint(Input.mousePosition);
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
        }
        else
        {

            ButtonGame.instan.SetTimeScaleWhenPutObj(false);

        }


        // Runs after the move, so the checks use this frame's position.
        CallFireCreack(mousePosition);


    }

    protected virtual void CallFireCreack(Vector3 posMouse)
    {

        colliLandPutFireCracker = Physics2D.OverlapCircle(transform.position, radius, layerMaskForbid);

        // Uses 3D physics, so existing crackers count only through 3D colliders on the
        // "FireCreacker" layer.
        Collider[] cols = Physics.OverlapSphere(transform.position, radius, LayerMask.GetMask("FireCreacker"));

        // The tint ignores the drag distance, so a white marker released within 0.5 units still
        // places nothing.
        if (colliLandPutFireCracker == null || cols.Length > 0)
        {
            fireCreackSphere.GetComponent<SpriteRenderer>().color = new Color(1, 0, 0);
        }
        else
        {
            fireCreackSphere.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1);
        }

        if (Input.GetMouseButtonUp(0))
        {

            if (colliLandPutFireCracker != null && cols.Length == 0 && Vector2.Distance(posAppear, transform.position) > 0.5f)
            {
                GameData.objPutFireCracker = colliLandPutFireCracker.transform.parent.gameObject;

                if (checkMoveObjDelegate != null)
                {
                    checkMoveObjDelegate();
                }
                numberFireCracker++;
                fireCreackObject.name = "FireCreacker" + numberFireCracker;

                // Reparenting to the marker's parent keeps the cracker alive through
                // Destroy(gameObject); the effect then follows the cracker.
                fireCreackObject.transform.SetParent(transform.parent.transform);
                fireCreackObject.SetActive(true);
                fireCreackEffect.transform.SetParent(fireCreackObject.transform);
                fireCreackEffect.SetActive(true);
                CallSoundPlaySingle(clipPut);
            }
            // Runs on every release, whether or not anything was placed.
            EnemyMoveController.instan.OnOffLandPutFireCracker(false);


            if (!GameController.instan.isOffHand && colliLandPutFireCracker == null && GameController.instan.mapIndex == 1)
            {
                GameController.instan.OnHandTest();
            }
            Destroy(gameObject);
        }
    }

    private void CallSoundPlaySingle(AudioClip c)
    {
        SoundManager.instan.PlaySingle(c);

    }
}
