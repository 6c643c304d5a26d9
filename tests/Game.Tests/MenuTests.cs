/*
 * Checks StartScene's panels and UpgradeScene end to end by driving a game process through a
 * Player as a returning player and reading its screen dump, its top score file and its DataEye log
 * lines. Server stands in for the backend: ChangeData writes records straight into it, and its
 * WaitFor matches the changeData posts the game sends. Away uses ChangeData to back-date a saved
 * action point count so that regeneration can be checked at any time of day. Each test builds its
 * own Server and Player through using, so both are disposed when the test ends.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Collections.Generic;
using Xunit;

// StartScene's panels and UpgradeScene, as a returning player, with the top score file and DataEye in use.
public class MenuTests
{
    // changeData as the game posts it (RequestActionPointsServer, InputSubmitScore).
    static void ChangeData(Server server, string id, string keys, string values)
    {
        using HttpClient http = new HttpClient();
        // The keys and values are each joined with '*', and the n-th value belongs to the n-th
        // key.
        FormUrlEncodedContent form = new FormUrlEncodedContent(new Dictionary<string, string> { ["MachineID"] = id, ["ChangeKey"] = keys, ["ChangeValue"] = values });
        // Blocking on Result keeps the write ahead of the next step, and EnsureSuccessStatusCode
        // makes a non-2xx answer fail the test.
        http.PostAsync(server.Url + "/mstk/index.php/Admin/index/changeData", form).Result.EnsureSuccessStatusCode();
    }

    // A returning player whose points were saved `ago` seconds before this start (as RequestActionPointsServer saves them).
    // The game's clock and the saved time are in a zone where it is about noon, so that `ago` stays within the day at any hour.
    static Player Away(Server server, string id, int points, int ago)
    {
        // A sign-in with this ID comes before the data is changed, and that Player is disposed at
        // once, so the Player returned below is a new start.
        using (Player first = new Player(server, id)) first.SignIn();
        // The offset in hours moves UTC to a zone where it is 12 o'clock now: at 20:00 UTC it is
        // 12 - 20 = -8.
        int offset = 12 - DateTime.UtcNow.Hour;
        DateTime t = DateTime.UtcNow.AddHours(offset).AddSeconds(-ago);
        // The time is written as year-month-day hour:minute:second with no zero padding, in the
        // shifted zone's wall-clock time.
        ChangeData(server, id, "actionpoints*actionpointstime", points + "*" + t.Year + "-" + t.Month + "-" + t.Day + " " + t.Hour + ":" + t.Minute + ":" + t.Second);
        // Etc zones use the POSIX sign, which is the reverse of the usual one, so an offset of -8
        // gives "Etc/GMT+8", which is UTC-8, and the game's clock matches the saved time.
        return new Player(server, id, timeZone: "Etc/GMT" + (offset > 0 ? "-" : "+") + Math.Abs(offset));
    }

    [Fact]
    public void ChoosingAPlaneShowsItsValuesSkillsAndUnlockPrices()
    {
        using Server server = new Server();
        using Player player = Player.Returning(server, "j3-player");
        // The first plane is owned, so its page has no left arrow, no unlock buttons and no lock
        // sprite.
        string screen = player.Show();
        Assert.Contains("label m_PlaneName: 希望号 (#468CFF)", screen);
        Assert.Contains("label m_PlaneRoleName: 克里斯", screen);
        Assert.Contains("label m_ArmorVLabel: 100", screen);
        Assert.Contains("label m_SpeedVLabel: 8", screen);
        Assert.Contains("label m_SkillLabel[0]: 主动：护盾", screen);
        Assert.Contains("label m_SkillDesLabel: 护盾：可产生持续3秒的护盾", screen);
        Assert.DoesNotContain("InputChoosePlaneLeftBtn", screen);
        Assert.DoesNotContain("m_UnlockBtnLabel", screen);
        Assert.DoesNotContain("m_LockedSprite", screen);

        // Until patterns are regular expressions, as the escaped parentheses show, and the listed
        // actions are sent to reach each one.
        player.Until("m_SkillDesLabel: 厚甲：永久提高自己的装甲值10%", "tap InputStartPSkillBtn");
        // The second plane is locked, so it shows both unlock prices and the lock sprite, and the
        // start button is gone.
        player.Until("m_PlaneName: 银河号 \\(#00BE5A\\)", "tap InputChoosePlaneRightBtn");
        screen = player.Show();
        Assert.Contains("label m_ArmorVLabel: 110", screen);
        Assert.Contains("label m_SkillDesLabel: 吸收：吸收的能量增加10%", screen);
        Assert.Contains("label m_UnlockBtnLabel[0]: 300钻石解锁", screen);
        Assert.Contains("label m_UnlockBtnLabel[1]: 1000能量解锁", screen);
        Assert.Contains("sprite m_LockedSprite", screen);
        Assert.DoesNotContain("m_StartGameBtn", screen);

        player.Until("m_PlaneName: 凤凰号 \\(#FA2850\\)", "tap InputChoosePlaneRightBtn", "tap InputChoosePlaneRightBtn", "tap InputChoosePlaneRightBtn");
        // At the last plane its right arrow is hidden, so this tap leaves the page where it is.
        player.Send("tap InputChoosePlaneRightBtn");            // the hidden arrow at the end
        screen = player.Show();
        Assert.Contains("label m_PlaneName: 凤凰号", screen);
        Assert.DoesNotContain("button InputChoosePlaneRightBtn", screen);
    }

    [Fact]
    public void UnlockingAPlaneLowersTheBalanceAndIsSaved_ShortOfFundsIsRefused()
    {
        using Server server = new Server(d => { d["startDiamonds"] = 700; d["startEnergy"] = 1500; });
        using Player player = Player.Returning(server, "j4-player");
        // With 700 diamonds and 1500 energy, the energy unlock takes 1500 - 1000 = 500, and the
        // diamond unlock takes 700 - 600 = 100.
        player.Until("m_PlaneName: 银河号", "tap InputChoosePlaneRightBtn");
        player.Until("m_UnlockHintLabel: 确定使用1000能量解锁银河号？", "tap m_UEUnlockBtn");
        player.Until("m_EnergyCountLabel: 500", "tap InputConfirmUnlockBtn");
        // DataEye logs the spend with its reason, currency, amount and remaining balance.
        player.WaitFor(@"DCCoin.lost\(能量解锁飞船, 能量, 1000, 500\)");
        player.Until("m_UpgradeBtn: on", "wait 0.2");
        Assert.DoesNotContain("panel m_UnlockHintPanel", player.Show());

        player.Until("m_PlaneName: 幻影号", "tap InputChoosePlaneRightBtn");
        // The first diamond-unlock prompt is cancelled and opened again, so cancel is checked as
        // well.
        player.Until("m_UnlockHintPanel", "tap m_UDUnlockBtn", "tap InputCancelUnlockBtn", "tap m_UDUnlockBtn");
        player.Until("m_DiamondCountLabel: 100", "tap InputConfirmUnlockBtn");
        // Only the unlock flag and the new diamond balance are posted.
        server.WaitFor(@"ChangeKey=ship3unlock\*diamondamount ChangeValue=1\*100");

        player.Until("m_PlaneName: 时空号", "tap InputChoosePlaneRightBtn");
        // With 100 diamonds the third locked plane is refused, and the balance stays the same.
        player.Until("m_UnlockHintLabel: 钻石不足，无法解锁！", "tap m_UDUnlockBtn", "tap InputConfirmUnlockBtn");
        Assert.Contains("label m_DiamondCountLabel: 100", player.Show());
        player.Send("tap InputConfirmUnlockBtn");                // the next confirm closes it
        Assert.DoesNotContain("m_UnlockHintPanel", player.Show());

        using Player next = Player.Again(server, "j4-player", player);
        next.Until("m_PlaneName: 银河号", "tap InputChoosePlaneRightBtn");
        string screen = next.Show();
        Assert.Contains("button m_StartGameBtn: on", screen);
        Assert.Contains("label m_DiamondCountLabel: 100", screen);
        Assert.Contains("label m_EnergyCountLabel: 500", screen);
    }

    [Fact]
    public void PointsComeBackWithTimeEvenAwayAndTwoCanBeBought()
    {
        using Server server = new Server();
        // Five points saved 49 min 42 s ago: four are back, the last in about 18 s; at 10 the countdown stops.
        using Player player = Away(server, "j5-player", 5, 2982);
        player.Until(@"m_ActionPointsVLabel: 9\nlabel m_ActionPointsCDLabel: 00：[0-3]\d", "tap InputScreen");
        // Going to UpgradeScene and back must not lose the count or the countdown.
        player.Until("m_DesLabel", "tap m_UpgradeBtn");
        player.Until(@"m_ActionPointsVLabel: 9\nlabel m_ActionPointsCDLabel: 00：[0-3]\d", "tap m_GoBackBtn");
        // At 10 points the countdown shows zero, and further waiting adds no point.
        player.Until(@"m_ActionPointsVLabel: 10\nlabel m_ActionPointsCDLabel: 00：00", "wait 1");

        player.Until("m_BuyActionPointsLabel: 是否消费20钻石购买2点体力？", "tap InputActionPointsBtn");
        // Buying puts the count above the cap of 10, and the cost comes off the starting 100
        // diamonds: 100 - 20 = 80.
        player.Until("m_ActionPointsVLabel: 12", "tap InputConfirmBuyActionPointsBtn");
        string screen = player.Show();
        Assert.Contains("label m_DiamondCountLabel: 80", screen);
        Assert.DoesNotContain("m_BuyActionPointsPanel", screen);
        server.WaitFor(@"ChangeKey=actionpoints\*diamondamount ChangeValue=12\*80");

        // Away longer than the points take to fill up: full, no countdown.
        using Player rested = Away(server, "j5-rested", 3, 3 * 3600);
        rested.Until(@"m_ActionPointsVLabel: 10\nlabel m_ActionPointsCDLabel: \n", "tap InputScreen");
    }

    [Fact]
    public void StartingAFlightSpendsAPointSavesItAndLoadsPlayScene()
    {
        using Server server = new Server();
        using Player player = Player.Returning(server, "j6-player");
        player.Until("button m_PauseBtn: on", "tap m_StartGameBtn");
        // Starting a flight saves 10 - 1 = 9 points along with the time it was spent, and the
        // pattern checks only that the time opens with a four-digit year.
        server.WaitFor(@"ChangeKey=actionpoints\*actionpointstime ChangeValue=9\*\d{4}-");
        // Starting a flight also writes the chosen plane's type to the local file, which here is
        // the first plane, 0.
        Assert.Contains("ptype=\"0\"", File.ReadAllText(Path.Combine(player.DataPath, "XML", "TopScore.xml")));
    }

    [Fact]
    public void WithoutPointsTheStartButtonIsOffAndShortOfDiamondsNoneAreBought()
    {
        using Server server = new Server(d => d["startDiamonds"] = 10);
        using Player player = Away(server, "j6-broke", 0, 0);
        player.Until(@"m_ActionPointsVLabel: 0\nlabel m_ActionPointsCDLabel: \d\d：\d\d", "tap InputScreen");
        string screen = player.Show();
        Assert.Contains("button m_UpgradeBtn: on", screen);
        Assert.DoesNotContain("m_StartGameBtn", screen);

        // 10 diamonds is less than the 20 the purchase costs, so the prompt reports the failure
        // and nothing changes.
        player.Until("m_BuyActionPointsLabel: 钻石不足,购买失败！", "tap InputActionPointsBtn", "tap InputConfirmBuyActionPointsBtn");
        // The next confirm closes the panel without buying.
        player.Send("tap InputConfirmBuyActionPointsBtn");
        screen = player.Show();
        Assert.DoesNotContain("m_BuyActionPointsPanel", screen);
        Assert.Contains("label m_ActionPointsVLabel: 0", screen);
        Assert.Contains("label m_DiamondCountLabel: 10", screen);
    }

    [Fact]
    public void UpgradesAreSavedAndWhatIsNotSavedIsUndoneOnTheWayBack()
    {
        using Server server = new Server();
        using Player player = Player.Returning(server, "j7-player");
        player.Until(@"m_DesLabel\[0\]: 装甲 Lv1", "tap m_UpgradeBtn");
        string screen = player.Show();
        // At armor Lv1 the bar reads 100 of 200. The next armor step costs 100 energy, and the
        // next speed step costs 10 diamonds.
        Assert.Contains("label m_ProgressBarLabel[0]: 100 / 200", screen);
        Assert.Contains("label m_UgNELabel[0]: 100", screen);
        Assert.Contains("label m_UgNDLabel[1]: 10", screen);
        Assert.Contains("button m_UGSaveBtn: off", screen);

        // One armor step with energy and one speed step with diamonds: 500 - 100 = 400 energy and
        // 100 - 10 = 90 diamonds.
        player.Send("tap m_UgArmorEBtn");
        player.Until(@"m_DesLabel\[1\]: 速度 Lv2", "tap InputUGSpeedDBtn");
        screen = player.Show();
        Assert.Contains("label m_ProgressBarLabel[0]: 120 / 200", screen);
        Assert.Contains("label m_UgNELabel[0]: 200", screen);
        Assert.Contains("label m_DiamondCountLabel: 90", screen);
        Assert.Contains("label m_EnergyCountLabel: 400", screen);
        player.Until("m_UgHintLabel: 确定保存升级？", "tap m_UGSaveBtn");
        player.Until("m_UgHintLabel: 升级成功！", "tap m_ConfirmUgBtn");
        // The save posts both balances, all four ship-one levels, and both unchanged skill levels.
        server.WaitFor(@"ChangeKey=energyamount\*diamondamount\*ship1armor\*ship1speed\*ship1skill1\*ship1skill2 ChangeValue=400\*90\*2\*2\*1\*1");
        // Each currency spent on the save gets its own DataEye record.
        player.WaitFor(@"DCCoin.lost\(能量升级飞船, 能量, 100, 400\)");
        player.WaitFor(@"DCCoin.lost\(钻石升级飞船, 钻石, 10, 90\)");
        player.Send("tap m_ConfirmUgSureBtn");
        Assert.DoesNotContain("m_UgHintPanel", player.Show());

        // This third armor step is never saved.
        player.Until(@"m_DesLabel\[0\]: 装甲 Lv3", "tap m_UgArmorEBtn");
        // Leaving without saving undoes it: armor shows the Lv2 value of 120, energy goes back to
        // 400, and the page reopens at Lv2.
        player.Until("m_ArmorVLabel: 120", "tap m_GoBackBtn");
        Assert.Contains("label m_EnergyCountLabel: 400", player.Show());
        player.Until(@"m_DesLabel\[0\]: 装甲 Lv2", "tap m_UpgradeBtn");
    }

    [Fact]
    public void UpgradeCostsTurnRedWhenShortDashesShowAtTheTopAndResetGivesAllBack()
    {
        using Server server = new Server(d => d["startDiamonds"] = 300);
        using Player player = Player.Returning(server, "j7-max");
        player.Until(@"m_DesLabel\[0\]: 装甲 Lv1", "tap m_UpgradeBtn");
        // Four diamond taps take speed from Lv1 to Lv5, its top.
        player.Until(@"m_DesLabel\[1\]: 速度 Lv5", "tap InputUGSpeedDBtn", "tap InputUGSpeedDBtn", "tap InputUGSpeedDBtn", "tap InputUGSpeedDBtn");
        player.Send("tap InputUGSpeedDBtn");                      // once more at the top
        // Two energy skill steps cost 100 + 200 = 300, which leaves 500 - 300 = 200.
        player.Until(@"m_ProgressBarLabel\[2\]: Lv3 / Lv30", "tap InputUGISkillEBtn", "tap InputUGISkillEBtn");
        // The next step needs 400 energy and only 200 are left, so the tap changes nothing.
        player.Send("tap InputUGISkillEBtn");                     // 400 energy needed, 200 left
        string screen = player.Show();
        Assert.Contains("label m_ProgressBarLabel[1]: 10 / 10", screen);
        // At the top level both speed costs show dashes in red.
        Assert.Contains("label m_UgNELabel[1]: --- (#FF0000)", screen);
        Assert.Contains("label m_UgNDLabel[1]: --- (#FF0000)", screen);
        // The skill's energy cost is red because 400 > 200. Its diamond cost of 40 is not, because
        // 150 diamonds cover it.
        Assert.Contains("label m_UgNELabel[2]: 400 (#FF0000)", screen);
        Assert.Contains("label m_UgNDLabel[2]: 40\n", screen);
        Assert.Contains("label m_DiamondCountLabel: 150", screen);
        Assert.Contains("label m_EnergyCountLabel: 200", screen);
        player.Until("m_PSkillDesLabel: 厚甲：永久提高自己的装甲值15%\n", "tap InputUGPSkillEBtn");

        // Reset puts every level back to Lv1 and refunds all spending, bringing the balances back
        // to 300 and 500 and greying out save and reset.
        player.Until(@"m_DesLabel\[1\]: 速度 Lv1", "tap m_UGResetBtn");
        player.Until("m_UGResetBtn: off", "wait 0.2");
        screen = player.Show();
        Assert.Contains("label m_ProgressBarLabel[2]: Lv1 / Lv30", screen);
        Assert.Contains("label m_UgNELabel[1]: 100\n", screen);
        Assert.Contains("label m_DiamondCountLabel: 300", screen);
        Assert.Contains("label m_EnergyCountLabel: 500", screen);
        Assert.Contains("button m_UGSaveBtn: off", screen);
    }

    [Fact]
    public void TheRankingListsEveryPostedScoreBestFirstAndRefreshes()
    {
        using Server server = new Server();
        // Another machine's score is written straight into the server. Its type 2 shows up as the
        // second plane's name and colour.
        ChangeData(server, "j14-alice", "highscore*username*usertype", "120*Alice*2");
        using Player player = Player.Returning(server, "j14-player");
        player.Until("m_RankNVLabel: Alice", "tap InputRankBtn");
        string screen = player.Show();
        // The only score is ranked 1.
        Assert.Contains("label m_RankRVLabel: 1\nlabel m_RankNVLabel: Alice\nlabel m_RankSVLabel: 120\nlabel m_RankUVLabel: 银河号 (#00BE5A)", screen);
        player.Send("tap InputCloseRankBtn");
        Assert.DoesNotContain("m_RankPanel", player.Show());

        ChangeData(server, "j14-bob", "highscore*username*usertype", "300*Bob*5");
        player.Until("m_RankNVLabel: Bob", "tap InputRankBtn");
        screen = player.Show();
        // The higher score takes rank 1, and the earlier row moves down into a cloned row ranked
        // 2.
        Assert.Contains("label m_RankRVLabel: 1\nlabel m_RankNVLabel: Bob\nlabel m_RankSVLabel: 300\nlabel m_RankUVLabel: 凤凰号 (#FA2850)", screen);
        Assert.Contains("label m_RankRVLabel(Clone): 2\nlabel m_RankNVLabel(Clone): Alice\nlabel m_RankSVLabel(Clone): 120", screen);

        // With the server gone the ranking keeps its rows and the loading panel goes again.
        player.Send("tap InputCloseRankBtn");
        // Disposing the server makes the next ranking load fail.
        server.Dispose();
        player.Until("loadDataScore failed", "tap InputRankBtn");
        player.Send("wait 0.5");
        screen = player.Show();
        // After the failure the old rows stay and the loading panel closes.
        Assert.Contains("label m_RankNVLabel: Bob", screen);
        Assert.DoesNotContain("panel m_LoadPanel", screen);
    }

    [Fact]
    public void SettingsAreSavedToTopScoreXmlAndReadBackOnTheNextStart()
    {
        using Server server = new Server();
        using Player player = Player.Returning(server, "j16-player");
        player.Until("m_AudioSizeLabel: 100%", "tap InputSetSystemBtn");
        // The slider sets the volume to 0.35. The other taps change the control mode and the plane
        // type, each to 1.
        player.Until("m_AudioSizeLabel: 35%", "slide m_AudioSlider 0.35", "tap m_ChangeJoyStickBtn", "tap InputChoosePlaneRightBtn");
        player.Send("tap InputCloseSetSystemBtn");
        Assert.DoesNotContain("m_SetSystemPanel", player.Show());
        string xml = File.ReadAllText(Path.Combine(player.DataPath, "XML", "TopScore.xml"));
        // Closing the panel writes plane type, control mode and volume into the top score file.
        Assert.Contains("ptype=\"1\" control=\"1\" audiov=\"0.35\"", xml);

        using Player next = Player.Again(server, "j16-player", player);
        Assert.Contains("label m_PlaneName: 银河号", next.Show());
        // On the next start the settings panel reads all three back from the file.
        next.Until(@"slider m_AudioSlider: 0.35\nlabel m_AudioSizeLabel: 35%\nbutton m_ChangeJoyStickBtn: on yaogantubiao_gaoliang\nbutton m_ChangeBtnJoyStickBtn: on anniutubiao\n", "tap InputSetSystemBtn");
    }

    [Fact]
    public void TheStoreGrantsDiamondsOnlyWhenTheBillingSaysPaid()
    {
        using Server server = new Server();
        using Player player = Player.Returning(server, "j17-player");
        player.Until("panel m_BuyDiamondPanel", "tap InputDiamondBtn");
        // The default billing answer is code=1, which grants nothing and shows no callback panel.
        player.Send("tap InputBuyBtn_A");
        player.WaitFor("iap answers code=1");
        player.Send("wait 1");
        string screen = player.Show();
        Assert.Contains("label m_DiamondCountLabel: 100", screen);
        Assert.DoesNotContain("m_DiamondBuyCallBackPanel", screen);

        // The first game is closed before a second one starts on the same data path, this time
        // with billing set to answer pay=0.
        player.Dispose();
        using Player payer = new Player(server, "j17-player", player.DataPath, "pay=0");
        payer.SignIn();
        payer.Send("tap InputDiamondBtn");
        payer.Until("m_StoreBuyStateHintLabel: 购买成功!", "tap InputBuyBtn_B");
        screen = payer.Show();
        // Pack B adds 220 diamonds: 100 + 220 = 320. The new balance is posted, and DataEye
        // records the payment and tags the account.
        Assert.Contains("label m_DiamondCountLabel: 320", screen);
        server.WaitFor("ChangeKey=diamondamount ChangeValue=320");
        payer.WaitFor(@"DCVirtualCurrency.paymentSuccess\(order-1, j17-player, 20, CNY");
        payer.WaitFor(@"DCAccount.addTag\(付费玩家");
        payer.Until("panel m_DiamondBuyPanel", "tap InputBuyDiamondCBSureBtn");
        payer.Send("tap InputCloseStoreBtn");
        Assert.DoesNotContain("m_BuyDiamondPanel", payer.Show());
    }

    [Fact]
    public void ExchangeCodesAreCheckedThenGrantedOnce()
    {
        using Server server = new Server();
        using Player player = Player.Returning(server, "j18-player");
        player.Until("m_ExchangeCodeHintLabel: 不区分大小写", "tap InputExchangeCodeBtn");
        // An empty code, a disallowed character, a wrong length, an unknown code and a used code
        // each give their own hint. Only the length case is inferred from "abc".
        player.Until("m_ExchangeCodeHintLabel: 输入不能为空", "tap m_ExchangeCodeSureBtn");
        player.Until("m_ExchangeCodeHintLabel: 非法字符!请重新输入", "type m_ExchangeCodeInput ab#12345", "tap m_ExchangeCodeSureBtn");
        player.Until("m_ExchangeCodeHintLabel: 兑换码格式错误!请重新输入", "type m_ExchangeCodeInput abc", "tap m_ExchangeCodeSureBtn");
        player.Until("m_ExchangeCodeHintLabel: 兑换码错误,请重新输入", "type m_ExchangeCodeInput ZZZZ0000", "tap m_ExchangeCodeSureBtn");
        player.Until("m_ExchangeCodeHintLabel: 兑换码已被使用过", "type m_ExchangeCodeInput USED0001", "tap m_ExchangeCodeSureBtn");
        // The first good code grants 30 diamonds: 100 + 30 = 130.
        player.Until("m_ExchangeCodeSucceedLabel: 兑换成功!获得30钻石", "type m_ExchangeCodeInput batcha01", "tap m_ExchangeCodeSureBtn");
        player.WaitFor(@"DCEvent.onEvent\(cash_gift, \{item=DiamondOrEnergy, exchangeCode=batcha01, batch=3, count=1");
        // A second code of the same batch is refused, even when typed in upper case.
        player.Until("m_ExchangeCodeHintLabel: 您已经参加过此活动", "tap InputCloseExchangeCodeBtn", "tap InputExchangeCodeBtn", "type m_ExchangeCodeInput BATCHA02", "tap m_ExchangeCodeSureBtn");
        player.Until("m_ExchangeCodeSucceedLabel: 兑换成功!获得200能量与50钻石", "type m_ExchangeCodeInput GOOD0001", "tap m_ExchangeCodeSureBtn");
        string screen = player.Show();
        // A code from another batch adds 50 diamonds and 200 energy: 130 + 50 = 180 and 500 + 200
        // = 700.
        Assert.Contains("label m_DiamondCountLabel: 180", screen);
        Assert.Contains("label m_EnergyCountLabel: 700", screen);
        Assert.DoesNotContain("m_ExchangeCodeHintLabel", screen);
    }
}
