using UnityEngine;

//Lớp này trả về phương hướng của đường thẳng nối 2 vật
public class GetAnglePlugin : MonoBehaviour
{
    //Trả về phương hướng của đường nối từ obj đến objTarget
    public static float AngleFromObjToObj(GameObject _obj, GameObject _objTarget)
    {
        return Mathf.Atan2(
        _objTarget.transform.position.y - _obj.transform.position.y,
        _objTarget.transform.position.x - _obj.transform.position.x) * 180 / Mathf.PI - 90;
    }
    /// <summary>
    /// Degrees, minus 90 so a sprite pointing up (+y) faces the target: a target straight right
    /// gives -90.
    /// </summary>
    public static float AngleFromObjToPos(GameObject _obj, Vector3 _posTarget)
    {
        return Mathf.Atan2(
        _posTarget.y - _obj.transform.position.y,
        _posTarget.x - _obj.transform.position.x) * 180 / Mathf.PI - 90;
    }
}
