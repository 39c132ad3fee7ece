using UnityEngine;

/// <summary>
/// Opens the information board from the settings' "show info" button (ButtonGame matches the
/// button by name and calls ShowBoardInformation). Keeps the board's reference because the board
/// may start hidden, before its own Awake has run.
/// </summary>
public class Btn_ShowBoardInformation : MonoBehaviour
{
    public static Btn_ShowBoardInformation instan;
    [SerializeField]
    private BoardInformation boardInformation;

    void Awake()
    {
        if (instan == null)
            instan = this;
        // Other scripts read BoardInformation.instan every frame, also while the board is hidden.
        if (BoardInformation.instan == null)
            BoardInformation.instan = boardInformation;
    }

    public void ShowBoardInformation()
    {
        boardInformation.OnOffBoardInfor(true);
    }
}
