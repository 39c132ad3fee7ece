/// <summary>
/// Keys for ButtonGame.PauseGame; only the key that started a pause can end it.
/// </summary>
public class PauseType
{
    public static string buttonSetting = "ButtonSetting";
    public static string buttonPause = "ButtonPause";
    public static string endGame = "EndGame";
}
