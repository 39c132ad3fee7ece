/*
 * Drag-to-place object that follows the pointer through the CameraZoomMove camera and, on mouse
 * release, drops obj_Item78 onto a fire-cracker spot. While dragging, it tints red where placement
 * is not allowed. On release it always turns off the land highlight started in Start and destroys
 * itself. Only a valid drop calls checkMoveObjDelegate, which is how the item button learns that a
 * unit was used.
 */
using UnityEngine;
public class Item78CallFirst : MonoBehaviour
{
    public delegate void CheckMoveObj();
    public CheckMoveObj checkMoveObjDelegate;
    [SerializeField]
    LayerMask layerMaskFireCracker;
    [SerializeField]
    GameObject obj_Item78;
    [SerializeField]
    GameObject obj_Item78Show;
    [SerializeField]
    SpriteRenderer sr_Put;
    [SerializeField]
    Color colorRed;
    [SerializeField]
    AudioClip clipPutBomb;
    Camera camera;
    Vector3 posAppear;
    bool isFist = true;
    float radius = 0.1f;
    // Use this for initialization
    void Start()
    {
        EnemyMoveController.instan.OnOffLandPutFireCracker(true);
        camera = Camera.main.gameObject.transform.FindChild("CameraZoomMove").GetComponent<Camera>();
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 posMouse = camera.ScreenToWorldPoint(Input.mousePosition); //cham vao man hinh
        posMouse.z = 0;
        transform.position = posMouse;
        // posAppear is where the drag starts, taken on the first frame.
        if (isFist)
        {
            posAppear = transform.position;
            posAppear.z = 0f;
            isFist = false;
        }
        Collider2D colli = Physics2D.OverlapCircle(transform.position, radius, layerMaskFireCracker);
        Collider[] collis = Physics.OverlapSphere(transform.position, radius, LayerMask.GetMask("FireCreacker"));
        // A spot is valid when the 2D circle touches a collider on layerMaskFireCracker and no 3D
        // collider on the FireCreacker layer is within the radius.
        if (collis.Length != 0 || colli == null)
        {
            sr_Put.color = colorRed;
        }
        else
        {
            sr_Put.color = new Color(1f, 1f, 1f, 1f);
        }
        if (Input.GetMouseButtonUp(0))
        {
            ButtonGame.instan.SetTimeScaleWhenPutObj(true);
            // A drop also needs the pointer to have moved more than 0.5 units from where it first
            // appeared, so a plain click without dragging places nothing.
            if (colli != null && collis.Length == 0 && Vector2.Distance(posAppear, transform.position) > 0.5f)
            {
                if (checkMoveObjDelegate != null)
                {
                    checkMoveObjDelegate();
                }
                SoundManager.instan.PlaySingle(clipPutBomb);
                // The placed object is attached under the parent of the hit collider.
                obj_Item78.transform.SetParent(colli.transform.parent.gameObject.transform);
                obj_Item78.SetActive(true);
                obj_Item78Show.SetActive(false);
            }
            EnemyMoveController.instan.OnOffLandPutFireCracker(false);
            Destroy(this.gameObject);

        }
        else
        {
            // ButtonGame.SetTimeScaleWhenPutObj gets false on every dragging frame and true on
            // release.
            ButtonGame.instan.SetTimeScaleWhenPutObj(false);
        }
    }

}
