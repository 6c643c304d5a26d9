/*
 * Checks the intro, sign-in and first load of StartScene by driving a new game process per test.
 * The tests cover a tap that skips the story and leads to a successful load, a failed login answer
 * that brings up the login button, and a banned device that stays on the loading panel.
 */
using System.IO;
using Xunit;

// The intro, sign-in and the first load of StartScene.
public class StartTests
{
    [Fact]
    public void TapSkipsTheStorySignInLoadsStartSceneWithTheServersData()
    {
        using Server server = new Server();
        using Player player = new Player(server, "j2-player");
        Assert.Contains("label m_IntroductionLabel", player.Show());
        // Tapping skips the story, and the sign-in result shows up as code 2.
        player.Until("UserExternalCall\\(code=2", "tap InputScreen");

        // A new player starts with 100 diamonds, 500 energy, 10 points and the first plane, and
        // the load creates the top score file and the icon.
        string screen = player.Until(@"m_DiamondCountLabel: 100", "wait 1").Value;
        screen = player.Show();
        Assert.Contains("label m_PlaneName: 希望号", screen);
        Assert.Contains("label m_EnergyCountLabel: 500", screen);
        Assert.Contains("label m_ActionPointsVLabel: 10", screen);
        Assert.DoesNotContain("panel m_LoadPanel", screen);
        Assert.DoesNotContain("m_IntroductionLabel", screen);
        Assert.True(File.Exists(Path.Combine(player.DataPath, "XML", "TopScore.xml")));
        Assert.True(File.Exists(Path.Combine(player.DataPath, "ICON", "icon.png")));
    }

    [Fact]
    public void AFailedSignInShowsTheLoginButtonWhichTriesAgain()
    {
        using Server server = new Server();
        using Player player = new Player(server, "j1-player", answers: "login=3");
        // With login answering 3, the login button appears and each tap retries with the same
        // answer.
        player.Until("button m_LoginBtn: on", "tap InputScreen");
        player.Until("UserExternalCall\\(code=3", "tap m_LoginBtn");
        Assert.Contains("button m_LoginBtn: on", player.Show());
    }

    [Fact]
    public void ABannedPlayerKeepsTheLoadingPanel()
    {
        using Server server = new Server();
        using Player player = new Player(server, "BANNED-DEVICE-0001");
        player.SignIn();
        player.Send("wait 1");
        // This device ID is refused, so the loading panel never closes.
        Assert.Contains("panel m_LoadPanel", player.Show());
    }
}
