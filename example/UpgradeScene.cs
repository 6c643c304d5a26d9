// The host's part, standing in for Unity's scenes and loop: UpgradeScene (raise a plane's levels, save or reset), as its scene file made it.
using UnityEngine;
using static Build;

public static class UpgradeScene
{
    public static void Build()
    {
        SliderHandlers.Clear();
        Game game = EventObj();
        NGUIEvent ev = game.gameObject.AddComponent<NGUIEvent>();
        NoviceGuide guide = game.gameObject.AddComponent<NoviceGuide>();
        GameObject ui = Obj("UI Root");

        GameObject screen = Obj("UpgradePlane", ui);
        UpgradePlane upgrade = screen.AddComponent<UpgradePlane>();
        ev.m_UpgradePlane = upgrade;

        // The five plane models; only the chosen one is shown.
        upgrade.m_PlaneShow = new GameObject[5];
        for (int i = 0; i < 5; i++) upgrade.m_PlaneShow[i] = Model("m_PlaneShow[" + i + "]", screen, null, -0.8f, 0.2f, 0);

        // One row each for armour, speed, active and passive skill: name and level, bar, value, energy and diamond cost, the two buttons.
        string[] kinds = { "Armor", "Speed", "ISkill", "PSkill" };
        upgrade.m_DesLabel = new UILabel[4];
        upgrade.m_ProgressBar = new UISlider[4];
        upgrade.m_ProgressBarLabel = new UILabel[4];
        upgrade.m_UgNELabel = new UILabel[4];
        upgrade.m_UgNDLabel = new UILabel[4];
        for (int i = 0; i < 4; i++)
        {
            float y = 0.6f - 0.3f * i;
            GameObject row = Obj("Row" + kinds[i], screen, 0.4f, y);
            upgrade.m_DesLabel[i] = Label("m_DesLabel[" + i + "]", row, "", -0.4f, 0);
            upgrade.m_ProgressBar[i] = Slider("m_ProgressBar[" + i + "]", row, 1, 0, 0);
            upgrade.m_ProgressBarLabel[i] = Label("m_ProgressBarLabel[" + i + "]", row, "", 0, 0);
            upgrade.m_UgNELabel[i] = Label("m_UgNELabel[" + i + "]", row, "", 0.5f, 0);
            upgrade.m_UgNDLabel[i] = Label("m_UgNDLabel[" + i + "]", row, "", 0.8f, 0);
            // The guide holds the armour buttons (m_UgArmorEBtn, m_UgArmorDBtn); the others go by their handler.
            string energy = "InputUG" + kinds[i] + "EBtn";
            string diamond = "InputUG" + kinds[i] + "DBtn";
            UIButton e = Button(i == 0 ? "m_UgArmorEBtn" : energy, row, ev, energy, 0.5f, -0.1f);
            UIButton d = Button(i == 0 ? "m_UgArmorDBtn" : diamond, row, ev, diamond, 0.8f, -0.1f);
            if (i == 0)
            {
                guide.m_UgArmorEBtn = e.gameObject;
                guide.m_UgArmorDBtn = d.gameObject;
            }
        }
        upgrade.m_ISkillDesLabel = Label("m_ISkillDesLabel", screen, "", 0, -0.6f);
        upgrade.m_PSkillDesLabel = Label("m_PSkillDesLabel", screen, "", 0, -0.7f);

        ev.m_DiamondCountLabel = Label("m_DiamondCountLabel", ui, "0", -0.9f, 0.85f);
        ev.m_EnergyCountLabel = Label("m_EnergyCountLabel", ui, "0", -0.3f, 0.85f);
        ev.m_UGSaveBtn = Button("m_UGSaveBtn", ui, ev, "InputUGSaveBtn", 0.6f, -0.85f);
        ev.m_UGResetBtn = Button("m_UGResetBtn", ui, ev, "InputUGResetBtn", 0.2f, -0.85f);
        guide.m_UgSaveBtn = ev.m_UGSaveBtn.gameObject;
        guide.m_GoBackBtn = Button("m_GoBackBtn", ui, ev, "InputGBHomeBtn", -1.3f, 0.85f).gameObject;

        // "Save the upgrade?" with confirm and cancel; the same panel then says it succeeded.
        GameObject hint = Panel("m_UgHintPanel", ui);
        ev.m_UgHintPanel = hint.GetComponent<UIPanel>();
        ev.m_UgHintLabel = Label("m_UgHintLabel", hint, "确定保存升级？", 0, 0.2f);
        GameObject ask = Panel("m_UgNHintPanel", hint, true);
        ev.m_UgNHintPanel = ask.GetComponent<UIPanel>();
        guide.m_ConfirmUgBtn = Button("m_ConfirmUgBtn", ask, ev, "InputUGSaveConfirmBtn", -0.3f, -0.3f).gameObject;
        Button("InputUGSaveCancelBtn", ask, ev, "InputUGSaveCancelBtn", 0.3f, -0.3f);
        GameObject done = Panel("m_UgSuccessCallBackPanel", hint);
        ev.m_UgSuccessCallBackPanel = done.GetComponent<UIPanel>();
        guide.m_ConfirmUgSureBtn = Button("m_ConfirmUgSureBtn", done, ev, "InputUgSuccessSureBtn", 0, -0.3f).gameObject;

        // The upgrade tutorial (a new player): armour by energy first.
        GuidePanel(ev, guide, ui, "", false);

        LoadPanel(game, ui);
    }
}
