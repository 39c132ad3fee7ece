/// <summary>
/// Names of the settings and end-game buttons. ButtonGame finds a tapped button by its object name,
/// and GameController.FixButtonEndGame renames the panel's buttons and writes the same string as
/// the caption, so each value is both.
/// </summary>
public class ButtonEndGame
{
    public readonly string soundNormal = "Sound";
    public readonly string soundtrack = "Music";
    public readonly string showInfor = "Info";
    public readonly string back = "Back";
    public readonly string nextMap = "Next Map";
    public readonly string restartMission = "Restart";
    public readonly string rate = "Rate";
    public readonly string moreGame = "More Games";
    public readonly string faceBook = "Facebook";
    public readonly string shareFace = "Share";
    public readonly string inviteFace = "Invite";
    public readonly string leaderBoard = "Leaderboard";
    public readonly string getMoney = "Get Money";
    public readonly string ButtonShop = "Shop";
}
