// The host's part, standing in for Unity's scenes and loop: StartScene (choose a plane, store, ranking, settings, exchange code), as its scene file made it.
using UnityEngine;
using static Build;

public static class StartScene
{
    public static void Build()
    {
        // The shared SliderHandlers are cleared before SettingsPanel adds this scene's volume
        // slider handler.
        SliderHandlers.Clear();
        // Game, NGUIEvent and NoviceGuide share the event object; the buttons below run NGUIEvent
        // methods.
        Game game = EventObj();
        NGUIEvent ev = game.gameObject.AddComponent<NGUIEvent>();
        NoviceGuide guide = game.gameObject.AddComponent<NoviceGuide>();
        GameObject ui = Obj("UI Root");

        // The plane list and its values.
        GameObject list = Obj("ChoosePlane", ui);
        ChoosePlane choose = list.AddComponent<ChoosePlane>();
        // Game and NGUIEvent hold the same ChoosePlane.
        game.m_ChoosePlane = choose;
        ev.m_ChoosePlane = choose;
        choose.m_PlaneObj = new GameObject[5];
        choose.m_PlaneSprite = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            // Slots are spread by x = -1 + 0.5 * i: i 0 at -1, i 2 at 0, i 4 at 1, all at y 0.2.
            choose.m_PlaneObj[i] = Obj("m_PlaneObj[" + i + "]", list, -1 + 0.5f * i, 0.2f);
            choose.m_PlaneSprite[i] = Sprite("m_PlaneSprite[" + i + "]", choose.m_PlaneObj[i]).gameObject;
        }
        // The locked sprite starts hidden, so Show leaves it out until a script activates it.
        choose.m_LockedSprite = Sprite("m_LockedSprite", list).gameObject;
        choose.m_LockedSprite.SetActive(false);
        // The array keeps the left arrow at index 0 and the right one at index 1.
        choose.m_ChoosePlaneBtn = new UIButton[]
        {
            Button("InputChoosePlaneLeftBtn", list, ev, "InputChoosePlaneLeftBtn", -1.4f, 0.2f),
            Button("InputChoosePlaneRightBtn", list, ev, "InputChoosePlaneRightBtn", 1.4f, 0.2f)
        };
        choose.m_PlaneName = Label("m_PlaneName", list, "", 0, 0.6f);
        choose.m_PlaneRoleName = Label("m_PlaneRoleName", list, "", 0, 0.5f);
        // The value labels read "0" until the data is in (ChoosePlane keeps refreshing while they do).
        choose.m_ArmorVLabel = Label("m_ArmorVLabel", list, "0", 0.5f, -0.2f);
        choose.m_ArmorProgressBar = Slider("m_ArmorProgressBar", list, 1, 0, -0.2f);
        choose.m_SpeedVLabel = Label("m_SpeedVLabel", list, "0", 0.5f, -0.3f);
        choose.m_SpeedProgressBar = Slider("m_SpeedProgressBar", list, 1, 0, -0.3f);
        // NGUIEvent shows the same values on coming back (its m_Start* fields).
        ev.m_StartArmorVLabel = choose.m_ArmorVLabel;
        ev.m_StartArmorProgressBar = choose.m_ArmorProgressBar;
        ev.m_StartSpeedVLabel = choose.m_SpeedVLabel;
        ev.m_StartSpeedProgressBar = choose.m_SpeedProgressBar;
        // The two skill labels and the two skill buttons line up at x -0.4 and 0.4.
        choose.m_SkillLabel = new UILabel[] { Label("m_SkillLabel[0]", list, "", -0.4f, -0.45f), Label("m_SkillLabel[1]", list, "", 0.4f, -0.45f) };
        choose.m_SkillBtn = new UIButton[]
        {
            Button("InputStartISkillBtn", list, ev, "InputStartISkillBtn", -0.4f, -0.55f),
            Button("InputStartPSkillBtn", list, ev, "InputStartPSkillBtn", 0.4f, -0.55f)
        };
        choose.m_SkillDesLabel = Label("m_SkillDesLabel", list, "", 0, -0.65f);
        // The unlock buttons share their spots with the upgrade button (x -0.4) and the start
        // button (x 0.4), all at y -0.85.
        choose.m_UDUnlockBtn = Button("m_UDUnlockBtn", list, ev, "InputUDUnlockBtn", -0.4f, -0.85f);
        choose.m_UEUnlockBtn = Button("m_UEUnlockBtn", list, ev, "InputUEUnlockBtn", 0.4f, -0.85f);
        // Each unlock label is a child of its unlock button, so it shares the button's active
        // state.
        choose.m_UnlockBtnLabel = new UILabel[] { Label("m_UnlockBtnLabel[0]", choose.m_UDUnlockBtn.gameObject), Label("m_UnlockBtnLabel[1]", choose.m_UEUnlockBtn.gameObject) };
        choose.m_StartGameBtn = Button("m_StartGameBtn", list, ev, "InputStartGameBtn", 0.4f, -0.85f);
        choose.m_UpgradeBtn = Button("m_UpgradeBtn", list, ev, "InputUpgradeBtn", -0.4f, -0.85f);
        choose.m_ActionPointsVLabel = Label("m_ActionPointsVLabel", list, "0", 0.9f, 0.85f);
        choose.m_ActionPointsCDLabel = Label("m_ActionPointsCDLabel", list, "", 0.9f, 0.75f);
        Button("InputActionPointsBtn", list, ev, "InputActionPointsBtn", 1.1f, 0.85f);

        // The top bar: balances and the buttons to the other panels.
        ev.m_DiamondCountLabel = Label("m_DiamondCountLabel", ui, "0", -0.9f, 0.85f);
        Button("InputDiamondBtn", ui, ev, "InputDiamondBtn", -0.7f, 0.85f);
        ev.m_EnergyCountLabel = Label("m_EnergyCountLabel", ui, "0", -0.3f, 0.85f);
        Button("InputRankBtn", ui, ev, "InputRankBtn", 1.2f, -0.85f);
        Button("InputSetSystemBtn", ui, ev, "InputSetSystemBtn", 1.4f, 0.85f);
        Button("InputExchangeCodeBtn", ui, ev, "InputExchangeCodeBtn", 1.4f, -0.85f);

        // Unlock question.
        GameObject unlock = Panel("m_UnlockHintPanel", ui);
        // As with the other question panels, NGUIEvent keeps the UIPanel component rather than the
        // GameObject.
        ev.m_UnlockHintPanel = unlock.GetComponent<UIPanel>();
        choose.m_UnlockHintLabel = Label("m_UnlockHintLabel", unlock);
        Button("InputConfirmUnlockBtn", unlock, ev, "InputConfirmUnlockBtn", -0.3f, -0.3f);
        Button("InputCancelUnlockBtn", unlock, ev, "InputCancelUnlockBtn", 0.3f, -0.3f);

        // Buying action points.
        GameObject points = Panel("m_BuyActionPointsPanel", ui);
        ev.m_BuyActionPointsPanel = points.GetComponent<UIPanel>();
        ev.m_BuyActionPointsLabel = Label("m_BuyActionPointsLabel", points, "是否消费20钻石购买2点体力？");
        Button("InputConfirmBuyActionPointsBtn", points, ev, "InputConfirmBuyActionPointsBtn", -0.3f, -0.3f);
        Button("InputCancelBuyActionPointsBtn", points, ev, "InputCancelBuyActionPointsBtn", 0.3f, -0.3f);

        // The shared builders set their fields on ev (and, for the ranking, on game too);
        // StorePanel's returned object is not needed here.
        StorePanel(ev, ui);
        SettingsPanel(ev, ui);
        RankPanel(ev, game, ui);

        // Exchange code.
        GameObject exchange = Panel("m_ExchangeCodePanel", ui);
        ev.m_ExchangeCodePanel = exchange.GetComponent<UIPanel>();
        ev.m_ExchangeCodeInput = Input("m_ExchangeCodeInput", exchange);
        ev.m_ExchangeCodeSureBtn = Button("m_ExchangeCodeSureBtn", exchange, ev, "InputSureExchangeBtn", 0, -0.3f);
        // The hint text is set at build, and the success label is hidden until a script activates
        // it.
        ev.m_ExchangeCodeHintLabel = Label("m_ExchangeCodeHintLabel", exchange, "不区分大小写", 0, 0.2f);
        ev.m_ExchangeCodeSucceedLabel = Label("m_ExchangeCodeSucceedLabel", exchange);
        ev.m_ExchangeCodeSucceedLabel.gameObject.SetActive(false);
        Button("InputCloseExchangeCodeBtn", exchange, ev, "InputCloseExchangeCodeBtn", 0.8f, 0.6f);

        // The novice guide: first the welcome (plan 0), then it points at start (0), upgrade (1), and says goodbye (2).
        GuidePanel(ev, guide, ui, "", true);
        guide.m_StartGameBtn = choose.m_StartGameBtn.gameObject;
        guide.m_UpgradeBtn = choose.m_UpgradeBtn.gameObject;

        // The loading panel is built last, closed.
        LoadPanel(game, ui);
    }
}
