using System;
using System.Globalization;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

// The flight in PlayScene, started from StartScene by a player past the guide
// (the second start with the same id). Planes beyond the first are unlocked with diamonds from the
// server's data; a test that needs other data writes a copy of data.json under its temp dir.
public class FlightTests
{
    // Lines of the same `show` (no command echo between).
    const string Same = @"(?:(?!> ).*\n)*?";

    // Sets a field on every level of the planes' tables (planes numbered 1..5).
    static void Tables(JsonNode data, string field, double value, params int[] planes)
    {
        foreach (int plane in planes)
            foreach (JsonNode level in data["planes"][plane - 1].AsArray())
                level[field] = value;
    }

    // Types the commands, then `show` until a screen after the last one matches (no earlier show's echo).
    static Match Do(Player player, string pattern, params string[] commands)
    {
        return player.Until(Regex.Escape("> " + commands[^1]) + @"\n(?s:.*?)" + pattern, commands);
    }

    // The next plane to the right, unlocked with diamonds.
    static void UnlockNext(Player player)
    {
        Do(player, "button m_StartGameBtn: on\n(?:(?!> |panel m_UnlockHintPanel).*\n)*> ", "tap InputChoosePlaneRightBtn", "tap m_UDUnlockBtn", "tap InputConfirmUnlockBtn");
    }

    // The skill used until its effect shows within its time (an asteroid must come its way): up to three uses.
    static void UseUntil(Player player, string effect)
    {
        Match use = null;
        for (int i = 0; i < 3 && (use == null || !use.Groups["effect"].Success); i++)
            use = Do(player, "(?<effect>" + effect + ")|button m_SkillCDBtn: on", "tap m_SkillCDBtn");
        Assert.True(use.Groups["effect"].Success);
    }

    static string Fly(Player player)
    {
        Do(player, @"m_ScoreLabel: \d", "tap m_StartGameBtn");
        return player.Show();
    }

    static void Home(Player player)
    {
        Do(player, "m_StartGameBtn: on", "tap m_PauseBtn", "tap InputGBHomeBtn");
    }

    // A number shown after "name: " (a label, slider or the n-th number of a line).
    internal static float Num(string screen, string name, int n = 0)
    {
        Match m = Regex.Match(screen, Regex.Escape(name) + @": (-?[\d.]+)(?: (-?[\d.]+))?(?: roll (-?[\d.]+))?");
        Assert.True(m.Success, name + " not in:\n" + screen);
        return float.Parse(m.Groups[n + 1].Value, CultureInfo.InvariantCulture);
    }

    static int Asteroids(string screen)
    {
        Match m = Regex.Match(screen, @"flying: A (\d+), B (\d+), C (\d+)");
        return int.Parse(m.Groups[1].Value) + int.Parse(m.Groups[2].Value) + int.Parse(m.Groups[3].Value);
    }

    [Fact]
    public void TheScoreClimbsAsteroidsAndEnergyFlyPastAndTheLocalRecordIsBroken()
    {
        using Server server = new Server();
        using Player player = Player.Returning(server, "j8-pilot");
        string screen = Fly(player);
        Assert.Contains("label m_RecordScoreLabel: 0", screen);
        player.Until(@"m_ScoreLabel: [2-9]\d");
        // The flight ends through pause and home, which saves the score as the local record.
        player.Send("tap m_PauseBtn");
        float record = Num(player.Show(), "m_ScoreLabel");
        Do(player, "m_StartGameBtn: on", "tap InputGBHomeBtn");

        screen = Fly(player);
        Assert.Equal(record, Num(screen, "m_RecordScoreLabel"));
        Assert.DoesNotContain("m_RecordBreakLabel", screen);
        player.Until(@"m_RecordScoreSlider: 0\.[1-9]");
        player.Until(@"m_RecordScoreSlider: 1\.00\n" + Same + "label m_RecordBreakLabel: 刷新记录！");
        Assert.True(Num(player.Show(), "m_ScoreLabel") >= record);
        // Asteroids come and are removed again (behind the ship or on a hit); energy comes at a score step.
        int most = 0, fewer = 0;
        for (int i = 0; i < 100 && fewer == 0; i++, Thread.Sleep(300))
        {
            int now = Asteroids(player.Show());
            if (now < most) fewer++;
            most = Math.Max(most, now);
        }
        Assert.True(fewer > 0, "asteroids are removed");
        player.Until(@"energy [1-9]");
    }

    [Fact]
    public void ButtonsAndTheJoystickMoveTheShipInsideItsBoxAndBankIt()
    {
        using Server server = new Server();
        using Player player = Player.Returning(server, "j9-pilot");
        Fly(player);
        player.Send("hold m_LeftControl");
        player.Until(@"place Plane: -1\.[4-9]");
        string screen = player.Show();
        Assert.InRange(Num(screen, "place Plane"), -1.65f, -1.4f);
        Assert.Equal(-0.70f, Num(screen, "place Plane", 1));      // a banked ship still moves level
        Assert.True(Num(screen, "place Plane", 2) < 0, "banks left");
        player.Send("release m_LeftControl");
        player.Send("hold m_RightControl");
        player.Until(@"place Plane: 1\.[4-9]");
        screen = player.Show();
        Assert.InRange(Num(screen, "place Plane"), 1.4f, 1.65f);
        Assert.Equal(-0.70f, Num(screen, "place Plane", 1));
        Assert.True(Num(screen, "place Plane", 2) > 0, "banks right");
        player.Send("release m_RightControl");
        // The up/down button flips the climb: up to the box's top, then down to its bottom.
        player.Send("hold m_FluctuationMoveControl");
        player.Send("release m_FluctuationMoveControl");
        player.Until(@"place Plane: \S+ 0\.[7-9]");
        player.Send("wait 1");
        Assert.InRange(Num(player.Show(), "place Plane", 1), 0.7f, 0.95f);
        player.Send("hold m_FluctuationMoveControl");
        player.Send("release m_FluctuationMoveControl");
        player.Until(@"place Plane: \S+ -0\.[6-9]");
        player.Send("wait 1");
        Assert.InRange(Num(player.Show(), "place Plane", 1), -0.8f, -0.6f);

        // Joystick mode from the pause's settings.
        player.Send("tap m_PauseBtn");
        player.Send("tap m_SetBtn");
        player.Send("tap m_ChangeJoyStickBtn");
        player.Send("tap InputCloseSetSystemBtn");
        Do(player, "button m_SkillJCDBtn: on", "tap InputContinueBtn");
        Assert.DoesNotContain("m_SkillCDBtn", player.Show());
        player.Send("stick -1 0");
        player.Until(@"place Plane: -1\.[4-9]");
        Assert.True(Num(player.Show(), "place Plane", 2) < 0, "banks left");
        player.Send("stick 0 1");
        player.Until(@"place Plane: \S+ 0\.[7-9]");
        player.Send("wait 1");
        Assert.InRange(Num(player.Show(), "place Plane", 1), 0.7f, 1.0f);
        player.Send("stick 1 0");
        player.Until(@"place Plane: 1\.[4-9]");
        Assert.True(Num(player.Show(), "place Plane", 2) > 0, "banks right");
        player.Send("stick off");
    }

    [Fact]
    public void AsteroidHitsCostArmourByKindLessForPlaneOneAndEnergyIsCountedWithPlaneTwosBonus()
    {
        // Energy every 5-10 points, one piece at a time, so that a pickup comes soon and alone; more asteroids early.
        using Server server = new Server(d =>
        {
            d["startDiamonds"] = 1000;
            d["params"]["addAsteroidCountSL"] = 10;
            d["params"]["createEnergyMinSpeedSL"] = 5;
            d["params"]["createEnergyMaxSpeedSL"] = 10;
            d["params"]["createEnergyMaxCount"] = 1;
        });
        using Player player = Player.Returning(server, "j10-pilot");
        Fly(player);
        // Plane 1's passive (0.1) takes 10% off each kind's 30 / 20 / 10; the bar follows, the camera shakes.
        Match hit = player.Until(@"place Main Camera: \S+ \S+ roll (?!-?0\.0000\n)\S+\n" + Same + @"slider m_ArmorSlider: (\S+)\nlabel m_ArmorSliderLabel: ([\d.]+)\n");
        float armour = float.Parse(hit.Groups[2].Value, CultureInfo.InvariantCulture), lost = (100 - armour) / 9;
        Assert.True(lost >= 0.99f && Math.Abs(lost - Math.Round(lost)) < 0.01f, "lost " + (100 - armour));
        Assert.Equal((armour / 100).ToString("0.00", CultureInfo.InvariantCulture), hit.Groups[1].Value);
        // A pickup adds 2, 3 or 5.
        float energy = Num(player.Show(), "m_EnergyCountLabel");
        float gain = Num(player.Until(@"m_EnergyCountLabel: (?!" + energy + @"\n)\d+").Value, "m_EnergyCountLabel") - energy;
        Assert.Contains(gain, new[] { 2f, 3f, 5f });
        // Going home saves the energy and reports all that was picked up to DataEye.
        player.Send("tap m_PauseBtn");
        energy = Num(player.Show(), "m_EnergyCountLabel");
        Do(player, "m_StartGameBtn: on", "tap InputGBHomeBtn");
        player.WaitFor(@"DCCoin.gain\(游戏获得能量, 能量, " + (energy - 500) + ", " + energy + @"\)");

        // Plane 2's passive (0.1) adds at least 1 to every pickup.
        UnlockNext(player);
        energy = Num(Fly(player), "m_EnergyCountLabel");
        gain = Num(player.Until(@"m_EnergyCountLabel: (?!" + energy + @"\n)\d+").Value, "m_EnergyCountLabel") - energy;
        Assert.Contains(gain, new[] { 3f, 4f, 6f });
        // Plane 2 takes the kinds' full 30 / 20 / 10.
        armour = Num(player.Until(@"m_ArmorSliderLabel: (?!110\n)\d+").Value, "m_ArmorSliderLabel");
        Assert.True((110 - armour) % 10 == 0, "lost " + (110 - armour));
    }

    [Fact]
    public void TheShieldCountsDownOneAUseWithItsCooldownBarAndTheButtonGoesOffAtZero()
    {
        using Server server = new Server();
        using Player player = Player.Returning(server, "j11-shield");
        Assert.Contains("label m_SkillLabel: 护盾：3", Fly(player));
        for (int left = 2; left >= 0; left--)
        {
            player.Until(@"button m_SkillCDBtn: on");
            Match on = Do(player, @"button m_SkillCDBtn: off.*\nslider m_SkillCDprogressBar: 0\.[5-9]\d\n" + Same + @"label m_ArmorSliderLabel: ([\d.]+)\n", "tap m_SkillCDBtn");
            Assert.Contains("label m_SkillLabel: 护盾：" + left, player.Show());
            // Hits on the shield cost no armour.
            Match end = player.Until(@"slider m_SkillCDprogressBar: 0\.[0-2]\d\n" + Same + @"label m_ArmorSliderLabel: ([\d.]+)\n");
            Assert.Equal(on.Groups[1].Value, end.Groups[1].Value);
        }
        player.Send("wait 4");
        string last = player.Show();
        Assert.DoesNotContain("m_SkillCDprogressBar", last);
        Assert.Contains("button m_SkillCDBtn: off", last);
        Assert.Contains("label m_SkillLabel: 护盾：0", last);
    }

    [Fact]
    public void TheQuantumCannonDestroysAsteroidsAheadAndTheBlinkJumpsToAFreeSpot()
    {
        // Skills of 8 seconds, so that asteroids come within them.
        using Server server = new Server(d => { d["startDiamonds"] = 1000; d["params"]["addAsteroidCountSL"] = 10; Tables(d, "decSkill1", 8, 2, 3); });
        using Player player = Player.Returning(server, "j11-cannon");
        UnlockNext(player);
        Assert.Contains("label m_SkillLabel: 量子炮：3", Fly(player));
        UseUntil(player, @"flying: .*explosions \d+ \([1-9]\d* ahead\)");

        Home(player);
        UnlockNext(player);
        Assert.Contains("label m_SkillLabel: 瞬移：3", Fly(player));
        UseUntil(player, @"place Plane: (?!0\.00 -0\.70)");
    }

    [Fact]
    public void TimeWarpWithTheCloakCycleAndTheBlackHoleWithSelfRepair()
    {
        // A cloak every 3 s, a repair tick every second, and more asteroids early, to keep it short.
        using Server server = new Server(d =>
        {
            d["startDiamonds"] = 5000;
            d["params"]["skillDCloakTime"] = 3;
            d["params"]["skillESelfHealTime"] = 1;
            d["params"]["addAsteroidCountSL"] = 10;
        });
        using Player player = Player.Returning(server, "j11-warp");
        for (int i = 0; i < 3; i++)
            UnlockNext(player);
        string screen = Fly(player);
        Assert.Contains("label m_PlaneDSkillDesLabel: 稳定：", screen);
        Assert.InRange(Num(screen, "m_PlaneDSkillCDLabel"), 1, 3);
        player.Until(@"m_PlaneDSkillDesLabel: 隐形：");
        player.Until(@"m_PlaneDSkillDesLabel: 稳定：");
        Do(player, @"slider m_SkillCDprogressBar", "tap m_SkillCDBtn");
        Assert.Contains("label m_SkillLabel: 时空扭曲：2", player.Show());

        Home(player);
        UnlockNext(player);
        Assert.DoesNotContain("m_PlaneDSkillDesLabel", Fly(player));
        Do(player, @"slider m_SkillCDprogressBar", "tap m_SkillCDBtn");
        Assert.Contains("label m_SkillLabel: 黑洞：2", player.Show());
        // After a hit the armour comes back 2 points a tick.
        float last = 150;
        bool repaired = false;
        for (int i = 0; i < 150 && !repaired; i++, Thread.Sleep(200))
        {
            float now = Num(player.Show(), "m_ArmorSliderLabel");
            repaired = now == last + 2;
            last = now;
        }
        Assert.True(repaired, "repaired");
    }

    [Fact]
    public void ATimeWarpThatRoundsTheWaveToNoAsteroidKeepsOneAWave()
    {
        // An 8 s warp from 10 to 9.9: the one asteroid a wave times 0.99 rounds down to none.
        using Server server = new Server(d => { d["startDiamonds"] = 5000; d["params"]["skillDSlowDownSpeed"] = 9.9; Tables(d, "decSkill1", 8, 4); });
        using Player player = Player.Returning(server, "j11-warp-wave");
        for (int i = 0; i < 3; i++)
            UnlockNext(player);
        Fly(player);
        Do(player, @"slider m_SkillCDprogressBar", "tap m_SkillCDBtn");
        // About 8 fly at once at one a wave (4 from the middle, 2 from each side); three a wave would make about 16.
        int most = 0;
        for (int i = 0; i < 20; i++, Thread.Sleep(300))
            most = Math.Max(most, Asteroids(player.Show()));
        Assert.InRange(most, 1, 12);
    }

    // Dies fast: armour 1 on every plane, more, quicker and faster waves early, 1 s before a revived flight goes on.
    static Server Fragile(int diamonds) => new Server(d =>
    {
        d["startDiamonds"] = diamonds;
        Tables(d, "intArmor", 1, 1, 2, 3, 4, 5);
        d["params"]["addAsteroidCountSL"] = 10;
        d["params"]["addAsteroidSpeedSL"] = 5;
        d["params"]["addAsteroidMoveSL"] = 5;
        d["params"]["recoverCDCreateAsteroid"] = 1;
    });

    // A flight with the ship lifted by the joystick to the middle of where the asteroids come, until
    // the revival is offered; `decline` declines it, to the record panel.
    static void FlyInTheirWay(Player player, bool decline = false)
    {
        player.Send("tap InputSetSystemBtn");
        player.Send("tap m_ChangeJoyStickBtn");
        player.Send("tap InputCloseSetSystemBtn");
        Fly(player);
        player.Send("stick 0 1");
        player.Send("wait 0.35");
        player.Send("stick off");
        player.Until("panel m_RecoverPanel");
        if (decline)
            Do(player, "panel m_RecordBreakPanel", "tap InputRecoverNoBtn");
    }

    [Fact]
    public void ArmourAtZeroOffersARevivalWithACountdownShortOfDiamondsTheStoreAndTheCountdownEndsTheFlight()
    {
        using Server server = Fragile(15);
        using Player player = Player.Returning(server, "j12-pilot");
        FlyInTheirWay(player);
        string screen = player.Show();
        Assert.Matches(@"m_RecoverCountDownHintLabel: [1-5]", screen);
        Assert.Contains("label m_RecoverDiamondLabel: 15", screen);
        // Revived for 10: the field is cleared, armour and skills are back.
        Do(player, @"m_ArmorSliderLabel: 1\n", "tap InputRecoverYesBtn");
        screen = player.Show();
        Assert.DoesNotContain("m_RecoverPanel", screen);
        Assert.Contains("flying: A 0, B 0, C 0", screen);
        Assert.Contains("ChangeKey=diamondamount ChangeValue=5", server.Output);
        // 5 diamonds are short of 20: the store is offered, and closing it goes back to the countdown.
        player.Until(@"panel m_RecoverPanel");
        screen = player.Show();
        Assert.Contains("label m_RecoverCountLabel:  (剩余复活次数：2)", screen);
        Assert.Contains("label m_RecoverHintLabel: 是否消耗20颗钻石复活？", screen);
        Do(player, "m_RecoverHintLabel: 钻石数量不足 是否前往充值？", "tap InputRecoverYesBtn");
        Do(player, "panel m_BuyDiamondPanel", "tap InputRecoverYesBtn");
        Do(player, "m_RecoverCountDownHintLabel: [0-5]", "tap InputCloseStoreBtn");
        player.Until("panel m_RecordBreakPanel");
        Assert.DoesNotContain("m_RecoverPanel", player.Show());
        // Cancelling the record offers again / home.
        Do(player, "button InputAgainBtn: on", "tap m_CancelSubmitScoreBtn");
    }

    [Fact]
    public void ANewRecordRefusesEmptyAndIllegalNamesSubmitsAGoodOneShowsTheRankingThenAgainSavesEnergy()
    {
        using Server server = Fragile(100);
        using Player player = Player.Returning(server, "j13-pilot");
        FlyInTheirWay(player, true);
        string screen = player.Show();
        float score = Num(screen, "m_ScoreLabel"), energy = Num(screen, "m_EnergyCountLabel");
        Do(player, "m_SubmitScoreHintLabel: 输入不能为空！", "type m_SubmitScoreInput", "tap m_SubmitScoreBtn");
        Do(player, "m_SubmitScoreHintLabel: 非法字符!请重新输入.", "type m_SubmitScoreInput Ace 1", "tap m_SubmitScoreBtn");
        Assert.Contains("button m_SubmitScoreBtn: on", player.Show());
        // The score is within what the flight's time allows, so it is sent; then the ranking shows it.
        Do(player, "button m_SubmitScoreBtn: off", "type m_SubmitScoreInput Ace1", "tap m_SubmitScoreBtn");
        player.Until(@"panel m_RankPanel\n" + Same + "label m_RankNVLabel: Ace1");
        Assert.Contains("ChangeKey=highscore*username*usertype ChangeValue=" + score + "*Ace1*1", server.Output);
        Do(player, "button InputAgainBtn: on", "tap InputCloseRankBtn");
        Do(player, "button m_StartGameBtn: on", "tap InputAgainBtn");
        Assert.Contains("ChangeKey=energyamount ChangeValue=" + energy, server.Output);

        // With the server gone the score is not recorded: it says so, the ranking shows and nothing stays loading.
        using Server gone = Fragile(100);
        using Player offline = Player.Returning(gone, "j13-offline");
        FlyInTheirWay(offline, true);
        gone.Dispose();
        Do(offline, "m_SubmitScoreHintLabel: 数据异常,无法记录本次得分", "type m_SubmitScoreInput Ace2", "tap m_SubmitScoreBtn");
        offline.Until("panel m_RankPanel");
        offline.Send("wait 0.5");
        Assert.DoesNotContain("panel m_LoadPanel", offline.Show());
    }

    [Fact]
    public void PauseHelpAndTheBackgroundStopTheFlightContinueGoesOn()
    {
        using Server server = new Server();
        using Player player = Player.Returning(server, "j15-pilot");
        Fly(player);
        Do(player, "panel m_PausePanel", "wait 1", "tap m_PauseBtn");
        float score = Num(player.Show(), "m_ScoreLabel");
        player.Send("wait 1");
        Assert.Equal(score, Num(player.Show(), "m_ScoreLabel"));
        Do(player, @"button m_PauseBtn: on", "tap InputContinueBtn");
        player.Until(@"m_ScoreLabel: (?!" + score + @"\n)\d+");

        Do(player, "panel m_HelpPanel", "tap m_HelpBtn");
        score = Num(player.Show(), "m_ScoreLabel");
        string screen = player.Show();
        Assert.Contains("panel m_PausePanel", screen);
        Assert.Contains("sprite m_HelpBtnSprite", screen);
        Assert.DoesNotContain("m_HelpJoyStickSprite", screen);
        player.Send("wait 1");
        Assert.Equal(score, Num(player.Show(), "m_ScoreLabel"));
        player.Send("tap InputCloseHelpBtn");
        Do(player, @"button m_PauseBtn: on", "tap InputContinueBtn");

        Do(player, "panel m_PausePanel", "wait 1", "background");
        score = Num(player.Show(), "m_ScoreLabel");
        player.Send("foreground");
        player.Send("wait 1");
        Assert.Equal(score, Num(player.Show(), "m_ScoreLabel"));
    }

    [Fact]
    public void TheFirstShareGivesThreeHundredDiamondsThroughTheServerLaterOnesConfirmAFailedOneSaysSo()
    {
        using Server server = Fragile(35);
        using (Player player = Player.Returning(server, "j19-pilot"))
        {
            FlyInTheirWay(player, true);
            Assert.Contains("m_SubmitScoreHintLabel: 首次分享微信或微信朋友圈，奖励300钻石", player.Show());
            string screen = Do(player, @"panel m_ShareCBPanel\n" + Same + "label m_ShareCBBtnLabel: 领取", "tap InputShareBtn").Value;
            Assert.Contains("m_ShareCBLabel: 分享成功,点击领取300钻石", screen);
            Do(player, "panel m_RecordBreakPanel", "tap InputShareCBSureBtn");
            Assert.Contains("ChangeKey=sharecounts", server.Output);
            screen = Do(player, @"panel m_ShareCBPanel\n" + Same + "label m_ShareCBBtnLabel: 确定", "tap InputShareBtn").Value;
            Assert.Contains("m_ShareCBLabel: 分享成功\n", screen);
            Do(player, "panel m_RecordBreakPanel", "tap InputShareCBSureBtn");
            Do(player, "button InputAgainBtn: on", "tap m_CancelSubmitScoreBtn");
            Do(player, "m_DiamondCountLabel: 335", "tap InputAgainBtn");
        }
        // A share the SDK answers with code 1 fails.
        using Player again = new Player(server, "j19-pilot", answers: "share=1");
        again.SignIn();
        FlyInTheirWay(again, true);
        string failed = Do(again, @"panel m_ShareCBPanel\n" + Same + "label m_ShareCBBtnLabel: 确定", "tap InputShareBtn").Value;
        Assert.Contains("m_ShareCBLabel: 分享失败", failed);
    }
}
