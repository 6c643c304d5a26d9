using Xunit;

// The novice guide of a new player, from StartScene's welcome through the flight tutorial and
// the upgrade tutorial to the closing words.
public class GuideTests
{
    [Fact]
    public void ANewPlayerIsLedThroughFlightUpgradeAndTheClosingWords()
    {
        using Server server = new Server();
        using Player player = new Player(server, "j20-new-player");
        player.SignIn();

        // StartScene, plan 0: the hint button points at a copy of the start button.
        Assert.Contains("panel m_NoviceGuidePanel", player.Show());
        string screen = player.Until(@"m_StartGameBtn\(Clone\): on", "tap m_NoviceHintBtn").Value;
        screen = player.Show();
        Assert.Contains("label m_HintLabel: 让我们先开始游戏吧!", screen);
        Assert.DoesNotContain("button m_StartGameBtn: ", screen);

        // The flight tutorial: the skill button is hidden and the moves are off until their step.
        player.Until("首先熟悉一下方向模式的操作", "tap m_StartGameBtn(Clone)");
        Assert.DoesNotContain("m_SkillCDBtn", player.Show());
        player.Send("hold m_LeftControl");
        player.Send("wait 1.5");
        player.Send("release m_LeftControl");
        player.Send("tap m_NoviceHintBtn");
        Assert.Contains("label m_HintLabel: 按住“左”按键向左移动。", player.Show());
        player.Until("再来试试向右移动吧", "hold m_LeftControl", "wait 1.5", "release m_LeftControl");
        player.Until("m_HintLabel: (很好，现在试一试上下移动|再次点击“上下”按键向下移动)", "hold m_RightControl", "wait 2.5", "release m_RightControl");
        // Each tap of up/down turns the climb; up to the top, then down to the bottom.
        for (int i = 0; i < 4 && !screen.Contains("危急时刻可以释放技能"); i++)
        {
            player.Send("hold m_FluctuationMoveControl");
            player.Send("release m_FluctuationMoveControl");
            player.Send("wait 1.5");
            screen = player.Show();
        }
        Assert.Contains("危急时刻可以释放技能避免飞船的损毁。", screen);

        // Three asteroids; the one ahead stops near the ship until the skill is used.
        player.Until("来体验一下技能的威力吧", "wait 1", "tap m_NoviceHintBtn");
        screen = player.Until("危险！点击使用技能！", "tap m_NoviceHintBtn").Value;
        Assert.Contains("button m_SkillCDBtn: on", player.Show());
        player.Until("非常好，不过记住技能在一次飞行中只能使用3次。", "tap m_SkillCDBtn");
        screen = player.Show();
        Assert.Contains("label m_ArmorSliderLabel: 100", screen);
        Assert.Contains("label m_SkillLabel: 护盾：2", screen);

        // An energy pickup worth 5.
        player.Until("在飞行中还需要注意收集能量", "tap m_NoviceHintBtn");
        player.Until("m_EnergyCountLabel: 505", "tap m_NoviceHintBtn");

        // Pause, settings, then on to normal play.
        player.Until("模拟摇杆", "tap m_NoviceHintBtn");
        screen = player.Until("button m_SetBtn: on", "tap m_PauseBtn").Value;
        screen = player.Show();
        Assert.Contains("panel m_PausePanel", screen);
        Assert.DoesNotContain("m_NoviceHintBtn", screen);
        player.Until("请根据喜好来设置操作模式。(?s).*m_NoviceHintBtn: on", "tap m_SetBtn");
        player.Until("剩下的就交给你了！祝你取得好成绩！", "tap m_NoviceHintBtn");
        player.Until(@"m_ScoreLabel: [1-9]", "tap m_NoviceHintBtn");
        screen = player.Show();
        Assert.DoesNotContain("m_NoviceGuidePanel", screen);
        Assert.DoesNotContain("m_PausePanel", screen);
        Assert.DoesNotContain("m_SetSystemPanel", screen);
        Assert.DoesNotContain("[error]", player.Output);
        // Continue after the tutorial goes on at its pace (5 points a second), not on top of it.
        player.Until("button m_PauseBtn: on", "tap m_PauseBtn", "tap InputContinueBtn");
        float score = FlightTests.Num(player.Show(), "m_ScoreLabel");
        player.Send("wait 2");
        Assert.InRange(FlightTests.Num(player.Show(), "m_ScoreLabel") - score, 5, 15);

        // StartScene, plan 1: to the upgrade.
        player.Until(@"m_UpgradeBtn\(Clone\): on", "tap m_PauseBtn", "tap InputGBHomeBtn");
        screen = player.Show();
        Assert.Contains("label m_HintLabel: 下面学习一下如何升级飞船。", screen);
        Assert.Contains("button m_NoviceHintBtn: off", screen);
        Assert.Contains("label m_EnergyCountLabel: 505", screen);

        // The upgrade tutorial: 20 diamonds given; armour by energy, by diamonds, save, confirm, back.
        player.Until("m_DiamondCountLabel: 120", "tap m_UpgradeBtn(Clone)");
        player.Until("也可以使用钻石来升级飞船。", "tap m_UgArmorEBtn");
        screen = player.Until("升级好飞船后请别忘了保存。", "tap m_UgArmorDBtn").Value;
        screen = player.Show();
        Assert.Contains("label m_DesLabel[0]: 装甲 Lv3", screen);
        Assert.Contains("label m_DiamondCountLabel: 100", screen);
        Assert.Contains("label m_EnergyCountLabel: 405", screen);
        player.Until("m_ConfirmUgBtn: on", "tap m_UGSaveBtn");
        player.Until("升级成功！", "tap m_ConfirmUgBtn");
        player.Until("升级完成！", "tap m_ConfirmUgSureBtn");

        // StartScene, plan 2: the closing words; the hint ends the guide.
        player.Until("引导至此结束，请开始旅程吧！", "tap m_GoBackBtn");
        Assert.Contains("label m_ArmorVLabel: 140", player.Show());
        player.Send("tap m_NoviceHintBtn");
        screen = player.Show();
        Assert.DoesNotContain("m_NoviceGuidePanel", screen);
        Assert.Contains("button m_StartGameBtn: on", screen);
        Assert.DoesNotContain("[error]", player.Output);
    }
}
