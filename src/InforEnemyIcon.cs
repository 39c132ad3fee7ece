using UnityEngine;

/// <summary>
/// An enemy icon on the information board; a tap shows that enemy's figures. Needs a 3D collider
/// for SwipeScrollBar's raycast.
/// </summary>
public class InforEnemyIcon : MonoBehaviour, InFormationInterface
{
    /// <summary>
    /// 1 to 18, the same index as GameData.GetInformationEnemy.
    /// </summary>
    [SerializeField]
    private int indexEnemy = 1;

    public void DisplayInfomation()
    {
        BoardInformation.instan.DisplayInforEnemy(indexEnemy);
    }
}
