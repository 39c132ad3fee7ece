/*
 * Keeps a round-robin pool of DirectionEnemy arrows, along with the camera and boundary transform
 * they share. SetDirectionEnemy ignores a position already recorded within 0.1 units in XY.
 * Otherwise it records the position, activates the next arrow and hands it the position and the
 * hide delay. Recorded positions sit in a static list until ResetLisPosAppearEnemy clears it.
 */
using System.Collections.Generic;
using UnityEngine;

public class DirectionEnemyControl : MonoBehaviour
{
    public Camera cameZoomMove;
    public Transform posBoudaryDirection;
    int indexObjDirec = 0;
    /// <summary>
    /// Camera size at Awake; arrows divide by it to scale with zoom.
    /// </summary>
    public static float orthorDefault;

    [SerializeField] float timeOffDirectionEnemy = 10;
    [SerializeField] List<DirectionEnemy> lisDirectionEnemy = new List<DirectionEnemy>();
    public static DirectionEnemyControl instan = null;
    static List<Vector3> lisPosAppearEnemy = new List<Vector3>();
    void Awake()
    {
        if (instan == null)
        {
            instan = this;
        }
        orthorDefault = cameZoomMove.orthographicSize;
    }
    public void SetDirectionEnemy(Vector3 _posAppearEnemy)
    {
        if (!lisPosAppearEnemy.Contains(_posAppearEnemy) && !IsLisAppearContainsPos(_posAppearEnemy))
        {
            Debug.Log("PosAppear: " + _posAppearEnemy);

            lisPosAppearEnemy.Add(_posAppearEnemy);
            lisDirectionEnemy[indexObjDirec].gameObject.SetActive(true);
            lisDirectionEnemy[indexObjDirec].SetPosTarget(_posAppearEnemy, timeOffDirectionEnemy);
            // With three arrows the index cycles 0, 1, 2, 0; the list must hold at least one
            // arrow.
            indexObjDirec = indexObjDirec + 1 >= lisDirectionEnemy.Count ? 0 : indexObjDirec + 1;
        }
    }
    bool IsLisAppearContainsPos(Vector3 _posToCheck)
    {
        foreach (Vector3 item in lisPosAppearEnemy)
        {
            if (Vector2.Distance(item, _posToCheck) < 0.1f)
            {
                return true;
            }
        }
        return false;
    }
    public void ResetLisPosAppearEnemy()
    {
        lisPosAppearEnemy.Clear();
    }
}
