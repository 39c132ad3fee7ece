/*
 * Places an on-screen arrow that points from the camera toward a target position and sits on the
 * edge of a rectangle centred on the camera. One corner of that rectangle is the
 * posBoudaryDirection transform, taken from the parent DirectionEnemyControl and shared by every
 * arrow; the opposite corner is that point mirrored through the camera centre. In the editor,
 * OnDrawGizmos lets that corner be dragged and saves its distance from the view's bottom-left
 * corner under the preference key "DisWithP1". Update reads that distance at runtime and re-places
 * the corner each frame so it follows zoom. SetPosTarget must be called first; until then
 * posTarget holds the pNull sentinel and Update does nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DirectionEnemy : MonoBehaviour
{
    Camera cameZoomMove;
    Transform posBoudaryDirection;
    Coroutine corOff = null;
    /// <summary>
    /// Sentinel meaning "no target yet"; Update compares against it by equality, and
    /// GetPosToSetPosition returns it when no edge is found.
    /// </summary>
    static Vector3 pNull = new Vector3(-1000, 1000, 1000);

    Vector3 posTarget = pNull;
    /// <summary>
    /// Rectangle corners in order around it: pos1 is the boundary transform, pos3 its mirror
    /// through the camera centre, and pos2 and pos4 the other two corners; GetPosToSetPosition
    /// relies on this order.
    /// </summary>
    protected Vector2 pos1 = pNull, pos2, pos3, pos4;
    Vector3 posWCameraOld;
    float orthographicSizeOld;
    float dissssss = 1;
    DirectionEnemyControl directionEnemyControlScript;
    /// <summary>
    /// Set true in Awake, so gizmo editing and saving stop once play mode runs.
    /// </summary>
    bool isPlayInEdictor;
    /// <summary>
    /// Each call restarts the hide timer, so a repeated target keeps the arrow alive for another
    /// _timeSetOff seconds from the latest call.
    /// </summary>
    public void SetPosTarget(Vector3 _posTarget, float _timeSetOff)
    {
        posTarget = _posTarget;
        if (corOff != null)
        {
            StopCoroutine(corOff);
        }
        corOff = StartCoroutine(OffThisIE(_timeSetOff));
    }
    /// <summary>
    /// After the delay, moves the arrow off to (-100, 100) and deactivates it; posTarget keeps its
    /// value.
    /// </summary>
    IEnumerator OffThisIE(float _timeOff)
    {
        yield return new WaitForSeconds(_timeOff);
        transform.position = new Vector3(-100, 100, transform.position.z);
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Stored in PlayerPrefs so the distance set while editing gizmos is read again at runtime; it
    /// is 1 when nothing was ever saved.
    /// </summary>
    float disWithP1
    {
        get
        {
            return UnityEngine.PlayerPrefs.GetFloat("DisWithP1", 1);
        }
        set
        {
            UnityEngine.PlayerPrefs.SetFloat("DisWithP1", value);
        }
    }
    float disToSetPosWithCamera;
    protected void OnDrawGizmos()
    {
        if (isPlayInEdictor)
        {
            return;
        }
        // A missing parent throws and the error is logged; a parent without the component leaves
        // the field null, so the lookup repeats on each call. Drawing starts only on a later call,
        // once the field is set.
        if (directionEnemyControlScript == null)
        {
            try
            {
                directionEnemyControlScript = transform.parent.GetComponent<DirectionEnemyControl>();
            }
            catch
            {
                Debug.LogError("Hãy Đặt class DirectionEnemyControl vào đối tượng làm cha của đối tượng chứa class này");
            }
        }
        else
        {
            cameZoomMove = directionEnemyControlScript.cameZoomMove;
            posBoudaryDirection = directionEnemyControlScript.posBoudaryDirection;
            float y = cameZoomMove.transform.position.y;
            float x = cameZoomMove.transform.position.x;
            float orthorSize = cameZoomMove.orthographicSize;
            // Assumes a 16:9 view here, while Update uses the real screen aspect.
            float width = cameZoomMove.orthographicSize * 16f / 9f;
            // pos5 is the bottom-left corner of the camera view.
            Vector2 pos5 = new Vector2(x - width, y - orthorSize);

            Vector2 pOnLine = GetPosInLineAB(TypeXY.X, pos5.x, cameZoomMove.transform.position, posBoudaryDirection.position);

            // Dragging the corner records its new distance from pos5. Otherwise, a zoom change
            // moves the corner to the point on the camera-to-corner line at x = pos5.x, then that
            // saved distance in toward the camera.
            if (posWCameraOld != posBoudaryDirection.position)
            {
                posWCameraOld = posBoudaryDirection.position;
                disWithP1 = Vector2.Distance(pos5, posBoudaryDirection.position);
            }
            else
            {
                if (orthographicSizeOld != cameZoomMove.orthographicSize)
                {
                    orthographicSizeOld = cameZoomMove.orthographicSize;
                    posBoudaryDirection.position = Vector3.MoveTowards(
                        new Vector3(pOnLine.x, pOnLine.y, cameZoomMove.transform.position.z),
                        cameZoomMove.transform.position, disWithP1);
                }
            }
            float x_cameZoomMove = cameZoomMove.transform.position.x;
            float y_cameZoomMove = cameZoomMove.transform.position.y;

            pos1 = posBoudaryDirection.position;
            // Mirrors pos1 through the camera centre: camera (0,0) and pos1 (-8,-4.5) give pos3
            // (8,4.5), pos2 (-8,4.5) and pos4 (8,-4.5).
            pos3 = new Vector2(x_cameZoomMove - pos1.x + x_cameZoomMove, y_cameZoomMove - pos1.y + y_cameZoomMove);
            pos2 = new Vector2(pos1.x, pos3.y);
            pos4 = new Vector2(pos3.x, pos1.y);

            // pos5 to pos8 form the camera view rectangle, drawn beside the boundary rectangle.
            Vector2 pos6 = new Vector2(x_cameZoomMove - pos5.x + x_cameZoomMove, y_cameZoomMove - pos5.y + y_cameZoomMove);
            Vector2 pos7 = new Vector2(pos5.x, pos6.y);
            Vector2 pos8 = new Vector2(pos6.x, pos5.y);

            Gizmos.DrawLine(pos1, pos2);
            Gizmos.DrawLine(pos3, pos2);
            Gizmos.DrawLine(pos3, pos4);
            Gizmos.DrawLine(pos1, pos4);

            Gizmos.DrawLine(pos5, pos7);
            Gizmos.DrawLine(pos7, pos6);
            Gizmos.DrawLine(pos6, pos8);
            Gizmos.DrawLine(pos5, pos8);
        }
    }
    void Awake()
    {
        isPlayInEdictor = true;
        directionEnemyControlScript = transform.parent.GetComponent<DirectionEnemyControl>();
        cameZoomMove = directionEnemyControlScript.cameZoomMove;
        posBoudaryDirection = directionEnemyControlScript.posBoudaryDirection;
    }
    void Update()
    {
        if (posTarget != pNull)
        {
            float y = cameZoomMove.transform.position.y;
            float x = cameZoomMove.transform.position.x;
            float orthorSize = cameZoomMove.orthographicSize;
            //có nghĩa là height = orthorSize *2 
            float width = cameZoomMove.orthographicSize * Screen.width / Screen.height;
            Vector2 pos5 = new Vector2(x - width, y - orthorSize);//trỏ vào pos đỏ

            Vector2 pZ = GetPosInLineAB(TypeXY.X, pos5.x, cameZoomMove.transform.position, posBoudaryDirection.position);//kiếm pos n8 trên đường zoomCame ~ pose1 (màu trắng) tại vì đó là kaod cách giữa p1*z/f = new Vector2(pos5.x, z.y)

            orthographicSizeOld = cameZoomMove.orthographicSize;
            //Mục đích để set pos m9 với p5
            //nếu đổi pose1
            //ta sẽ tìm 1 pos mà
            //Cách pos2 đến pos5 vào cách z khoảng  this.disWithP1 :UnityEngine.PlayerPrefs.GetFloat("DisWithP1", 1)
            if (posWCameraOld != posBoudaryDirection.position)
            {
                posWCameraOld = posBoudaryDirection.position;
                // Scales the saved distance by the zoom ratio; for example, 1 at an orthorDefault
                // of 5 becomes 2 at size 10. It is only recomputed when the corner has moved since
                // the last check.
                disToSetPosWithCamera = disWithP1 * cameZoomMove.orthographicSize / DirectionEnemyControl.orthorDefault;
            }
            // Every active arrow writes this shared transform here.
            posBoudaryDirection.position = Vector3.MoveTowards(
                new Vector3(pZ.x, pZ.y, cameZoomMove.transform.position.z),
                cameZoomMove.transform.position,
                disToSetPosWithCamera);
            //Chỉ cần tính toàn 4 pos điểm chính là đủ len ko caanf tính toan hết
            //pos1
            pos1 = posBoudaryDirection.position;
            pos3 = new Vector2(x - pos1.x + x, y - pos1.y + y);
            pos2 = new Vector2(pos1.x, pos3.y);
            pos4 = new Vector2(pos3.x, pos1.y);





            Vector2 pos6 = new Vector2(x, y);
            Vector2 pos7 = new Vector2(transform.position.x, transform.position.y);

            // Steps 0.1 units from the camera centre toward the target to find which edge the
            // camera-to-target ray leaves through, then places the arrow where the ray crosses
            // that edge.
            Vector3 p_pThis = GetPosToSetPosition(
                            Vector2.MoveTowards(
                            pos6, posTarget, 0.1f), pos6);

            transform.position = new Vector3(p_pThis.x, p_pThis.y, transform.position.z);

            // AngleFromObjToPos subtracts 90 degrees, so the arrow's local up axis faces the
            // target.
            transform.rotation = Quaternion.Euler(0, 0, GetAnglePlugin.AngleFromObjToPos(
                            gameObject, posTarget));
            // Keeps the on-screen size steady: zooming out to twice orthorDefault doubles the
            // scale.
            float scale = cameZoomMove.orthographicSize / DirectionEnemyControl.orthorDefault;
            transform.localScale = new Vector3(scale, scale);
        }
    }
    /// <summary>
    /// Splits the rectangle into four triangles fanning out from the camera centre, one per edge,
    /// tested in the order pos1-pos2, pos2-pos3, pos3-pos4, pos4-pos1. The first triangle holding
    /// _pThis picks the edge. Example: camera (0,0), corners as above, target (20,5): the step
    /// lands in the pos3-pos4 triangle, giving x = 8 and y = 2. Returns pNull when no triangle
    /// matches.
    /// </summary>
    Vector3 GetPosToSetPosition(Vector2 _pThis,
                                Vector2 _pCamera)
    {
        Vector3 pos9 = pNull;
        if (IsPointInTriangle(_pThis, _pCamera, pos1, pos2))
        {
            pos9 = GetPosInLineAB(TypeXY.X, pos1.x, _pCamera, posTarget);
        }
        else if (IsPointInTriangle(_pThis, _pCamera, pos2, pos3))
        {
            pos9 = GetPosInLineAB(TypeXY.Y, pos2.y, _pCamera, posTarget);
        }
        else if (IsPointInTriangle(_pThis, _pCamera, pos3, pos4))
        {
            pos9 = GetPosInLineAB(TypeXY.X, pos3.x, _pCamera, posTarget);
        }
        else if (IsPointInTriangle(_pThis, _pCamera, pos4, pos1))
        {
            pos9 = GetPosInLineAB(TypeXY.Y, pos4.y, _pCamera, posTarget);
        }
        return pos9;
    }
    enum TypeXY
    {
        X, Y
    }
    //Lấy pos nằm trong đường thẳng AB
    Vector2 GetPosInLineAB(TypeXY typeXY, float f, Vector2 A, Vector2 B)
    {
        if (A.x - B.x != 0)
        {
            float _k = (A.y - B.y) / (A.x - B.x);
            float _b = A.y - A.x * _k;
            if (typeXY == TypeXY.X)
            {
                return new Vector2(f, _k * f + _b);
            }
            else
            {
                if (_k != 0)
                {
                    return new Vector2((f - _b) / _k, f);
                }
                else
                {
                    Debug.Log("Đường thẳng AB là đường y = " + A.y + " Truyền vào Y không thể tính được tọa độ x trả về (0,0)");
                    return new Vector2(0, 0);
                }
            }
        }
        else
        {
            if (typeXY == TypeXY.Y)
            {
                return new Vector2(A.x, f);
            }
            else
            {
                Debug.Log("Đường thẳng AB là đường x = " + A.x + " Truyền vào X không thể tính được tọa độ y trả về (0,0)");
                return new Vector2(0, 0);
            }
        }
    }
    /// <summary>
    /// Extends the ray from A through B by g past B using t = (dist + g) / dist. A (0,0), B (3,4)
    /// and g 5 give t = 2 and the point (6,8). Coincident A and B return (0,0).
    /// </summary>
    public Vector2 PosOutAB(Vector2 A, Vector2 B, float g)
    {
        float dist = Vector2.Distance(A, B);
        if (dist != 0)
        {
            float t = (dist + g) / dist;
            return new Vector2((B.x - A.x) * t + A.x, (B.y - A.y) * t + A.y);
        }
        else
        {
            return new Vector2(0, 0);
        }
    }
    /// <summary>
    /// The point is inside when all three edge tests agree, which holds for either winding order; a
    /// zero result counts as non-negative.
    /// </summary>
    bool IsPointInTriangle(Vector2 pt, Vector2 v1, Vector2 v2, Vector2 v3)
    {
        bool b1, b2, b3;

        b1 = sign(pt, v1, v2) < 0.0f;
        b2 = sign(pt, v2, v3) < 0.0f;
        b3 = sign(pt, v3, v1) < 0.0f;

        return ((b1 == b2) && (b2 == b3));
    }
    /// <summary>
    /// Cross product of p1 - p3 and p2 - p3; its sign tells which side of the line through p2 and
    /// p3 the point p1 lies on.
    /// </summary>
    float sign(Vector2 p1, Vector2 p2, Vector2 p3)
    {
        return (p1.x - p3.x) * (p2.y - p3.y) - (p2.x - p3.x) * (p1.y - p3.y);
    }
}
