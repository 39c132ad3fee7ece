using UnityEngine;

/// <summary>
/// A firecracker icon on the information board; a tap shows that firecracker's figures and the
/// gcoin price of its next level. Needs a 3D collider for SwipeScrollBar's raycast.
/// </summary>
public class InforFireCrackerIcon : MonoBehaviour, InFormationInterface
{
    /// <summary>
    /// 1 to 6, the same index as GameData.GetNameFC and SetInformation.getInforFC.
    /// </summary>
    [SerializeField]
    private int indexFC = 1;

    public void DisplayInfomation()
    {
        BoardInformation.instan.DisplayInforFC(indexFC);
    }
}
