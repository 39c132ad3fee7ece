using Xunit;

public class StartTests
{
    // M1: the start scene brings the services up, then opens the menu.
    [Fact]
    public void StartBringsTheServicesUpThenOpensTheMenu()
    {
        using GameRun game = new GameRun();
        string output = game.Run("show", "quit");
        Assert.Contains("Facebook initialized", output);
        Assert.Contains("store initialized", output);
        Assert.Contains("Play Games signed in", output);
        Assert.Contains("interstitial loaded", output);
        Assert.True(output.IndexOf("interstitial loaded") < output.LastIndexOf("scene Menu"));
    }
}
