// The host's part, standing in for Unity's scenes and loop: PlayScene (the flight), as its scene file made it.
using UnityEngine;
using static Build;

public static class PlayScene
{
    public static void Build()
    {
        // SliderHandlers is static and outlives a scene, so the entries of the previous scene's
        // sliders are dropped before SettingsPanel registers this scene's volume slider below.
        SliderHandlers.Clear();
        // The camera sits 0.5 up and 6 behind the ship's start at z 0; the same CameraControl is
        // handed to PlaneControl below.
        GameObject view = Obj("Main Camera", null, 0, 0.5f, -6);
        CameraControl cameraControl = view.AddComponent<CameraControl>();
        cameraControl.m_ShakeLimit = 2;

        // EventObj builds the event object with Game; NGUIEvent and NoviceGuide go on that same
        // object, and most buttons below name NGUIEvent methods as their handlers.
        Game game = EventObj();
        NGUIEvent ev = game.gameObject.AddComponent<NGUIEvent>();
        NoviceGuide guide = game.gameObject.AddComponent<NoviceGuide>();

        // The ship: it moves in a box 3 wide and 1.5 high above its start (x -1.5..1.5, y -0.7..0.8).
        GameObject ship = Obj("Plane", null, 0, -0.7f, 0);
        PlaneControl plane = ship.AddComponent<PlaneControl>();
        plane.m_CameraControl = cameraControl;
        plane.m_PlanePosLimitLength = 1.5f;
        plane.m_Explosions = EffectPrefab("Explosion");
        // Each model's name and tag are the same GameTag string, and all five start inactive, so
        // none is drawn until a script activates one.
        string[] models = { GameTag.PlaneA, GameTag.PlaneB, GameTag.PlaneC, GameTag.PlaneD, GameTag.PlaneE };
        plane.m_PlaneObj = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            plane.m_PlaneObj[i] = Model(models[i], ship, models[i]);
            plane.m_PlaneObj[i].SetActive(false);
        }
        // Engine glows of planes C and D, which fade with the blink and the cloak.
        plane.m_PCDBlow = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            // The glows are split between two models: i 0 and 1 go under m_PlaneObj[2], i 2 and 3
            // under m_PlaneObj[3]; even i sits at x -0.3 and odd i at x 0.3, both 0.5 behind the
            // model. For example, i 3 lands at (0.3, 0, -0.5) under model index 3.
            plane.m_PCDBlow[i] = Obj("m_PCDBlow[" + i + "]", plane.m_PlaneObj[i < 2 ? 2 : 3], i % 2 == 0 ? -0.3f : 0.3f, 0, -0.5f);
            plane.m_PCDBlow[i].AddComponent<ParticleSystem>();
        }
        // The skill object is a child of the ship at its origin, so it follows the ship; it
        // carries the SkillObj tag.
        GameObject skillObj = Obj("SkillObj", ship, 0, 0, 0, GameTag.SkillObj);
        SkillControl skills = skillObj.AddComponent<SkillControl>();
        skills.m_Shield = EffectPrefab("Shield");
        skills.m_EnergyGun = EffectPrefab("EnergyGun");
        skills.m_Phantom = EffectPrefab("Phantom");
        skills.m_BlackHole = EffectPrefab("BlackHole");
        skills.m_SkillAudio = AudioPrefab("SkillAudio");
        // Five clips in this fixed order, each an AudioClip named by Build.Clip.
        skills.m_SkillAudioClip = new AudioClip[] { Clip("ShieldSound"), Clip("EnergyGunSound"), Clip("FlashMoveSound"), Clip("SlowDownSound"), Clip("BlackHoleSound") };

        // Asteroids: templates A, B, C that fly toward the ship and are removed 10 behind it.
        GameObject pastAudio = AudioPrefab("PastAudio");
        GameObject[] asteroids = new GameObject[3];
        string[] kinds = { GameTag.AsteroidA, GameTag.AsteroidB, GameTag.AsteroidC };
        for (int i = 0; i < 3; i++)
        {
            // Name and tag are the same kind string; Program.Show counts flying asteroids by these
            // three tags, one count per kind.
            asteroids[i] = Prefab(kinds[i], kinds[i]);
            asteroids[i].AddComponent<Renderer>();
            // Each template gets a collider of radius 1 besides its renderer.
            asteroids[i].AddComponent<Collider>().radius = 1;
            FlotageControl flotage = asteroids[i].AddComponent<FlotageControl>();
            flotage.m_RotateV = 2;
            flotage.m_DestroyZV = -10;
            flotage.m_PastAudio = pastAudio;
        }
        // Three spawners 50 ahead: one over the ship's box, two beside it; each box is its scale.
        Spawner("CreateAsteroid", GameTag.CreateAsteroid, 0, 6, 3, asteroids, ship);
        Spawner("BothCreateAsteroidL", GameTag.BothCreateAsteroidL, -4, 3, 3, asteroids, ship);
        Spawner("BothCreateAsteroidR", GameTag.BothCreateAsteroidR, 4, 3, 3, asteroids, ship);

        // Energy: three templates (worth 2, 3, 5 as CreateEnergy sets them), spawned over the ship's box.
        GameObject eatAudio = AudioPrefab("EatEnergyAudio");
        GameObject[] energies = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // The names come out as EnergyA, EnergyB and EnergyC ('A' + 1 is 'B'); all three share
            // the Energy tag, so Show's energy count adds every kind together.
            energies[i] = EffectPrefab("Energy" + (char)('A' + i), GameTag.Energy);
            FlotageControl flotage = energies[i].AddComponent<FlotageControl>();
            flotage.m_RotateV = 2;
            flotage.m_DestroyZV = -10;
            flotage.m_EatEnergyAudio = eatAudio;
        }
        // Its scale of 3 by 1.5 matches the ship's box, and it sits 50 ahead like the asteroid
        // spawners.
        GameObject energySpawner = Obj("CreateEnergy", null, 0, 0.05f, 50);
        energySpawner.transform.localScale = new Vector3(3, 1.5f, 1);
        CreateEnergy createEnergy = energySpawner.AddComponent<CreateEnergy>();
        createEnergy.m_EnergyObj = energies;
        createEnergy.m_BrokenRecordEffect = EffectPrefab("BrokenRecordEffect");

        // The black holes of plane E's skill, on both sides of the ship.
        Obj("BlackHoleL", null, -4, 0.05f, 0, GameTag.BlackHoleL);
        Obj("BlackHoleR", null, 4, 0.05f, 0, GameTag.BlackHoleR);

        // The same PlaneControl goes to EasyTouchEvent and to NGUIEvent; the move controls below
        // send their down and up messages to this object.
        GameObject touch = Obj("EasyTouchEvent");
        touch.AddComponent<EasyTouchEvent>().m_PlaneControl = plane;
        ev.m_PlaneControl = plane;

        GameObject ui = Obj("UI Root");

        // Controls: the three move buttons (button mode), the joystick, the two skill buttons and the cooldown bar.
        GameObject controls = Obj("Controls", ui);
        // The three controls sit on y -0.7 at x -1.2, -0.8 and 1.2; the method names are sent as
        // strings, so they must match the receiver's methods letter for letter, as spelled here.
        GameObject left = Control("m_LeftControl", GameTag.LeftMoveButton, controls, touch, "InputLeftMoveBtn", "LoosenLeftMoveBtn", -1.2f);
        GameObject right = Control("m_RightControl", GameTag.RightMoveButton, controls, touch, "InputRightMoveBtn", "LoosenRigthMoveBtn", -0.8f);
        // This control gets an empty up method name.
        GameObject upDown = Control("m_FluctuationMoveControl", GameTag.FluctuationMoveButton, controls, touch, "InputFluctuationMoveBtn", "", 1.2f);
        // Program's stick command finds this joystick by the name "JoyStick", so that name is
        // load-bearing.
        Obj("JoyStick", controls, -1, -0.7f, 0, GameTag.JoyStick).AddComponent<EasyJoystick>();
        // Button names double as the words for Program's tap and find commands; these two also
        // carry skill tags.
        ev.m_SkillCDBtn = Button("m_SkillCDBtn", controls, ev, "InputSkillBtn", 0.8f, -0.7f, GameTag.SkillButton);
        ev.m_SkillJCDBtn = Button("m_SkillJCDBtn", controls, ev, "InputSkillBtnJ", 1.2f, -0.7f, GameTag.SkillButtonJ);
        // The cooldown bar starts at value 0, at x 1, y -0.7, beside the skill buttons.
        ev.m_SkillCDprogressBar = Slider("m_SkillCDprogressBar", controls, 0, 1, -0.7f);

        // The flight's display.
        game.m_ScoreLabel = Label("m_ScoreLabel", ui, "0", 0, 0.9f);
        // Armor starts full at 1, while its label reads "0" until a script writes it.
        ev.m_ArmorSlider = Slider("m_ArmorSlider", ui, 1, -1, 0.9f);
        ev.m_ArmorSliderLabel = Label("m_ArmorSliderLabel", ui, "0", -1, 0.9f);
        ev.m_EnergyCountLabel = Label("m_EnergyCountLabel", ui, "0", -0.5f, 0.9f);
        ev.m_SkillLabel = Label("m_SkillLabel", ui, "", 1, -0.5f);
        ev.m_ISkillSprite = Sprite("m_ISkillSprite", ui, 1, -0.4f);
        ev.m_RecordScoreLabel = Label("m_RecordScoreLabel", ui, "0", 0.5f, 0.9f);
        ev.m_RecordScoreSlider = Slider("m_RecordScoreSlider", ui, 0, 0.5f, 0.85f);
        ev.m_RecordBreakLabel = Label("m_RecordBreakLabel", ui, "刷新记录！", 0.5f, 0.8f);
        // The record-break label is hidden at build; Show skips it until it is activated.
        ev.m_RecordBreakLabel.gameObject.SetActive(false);
        // Panel leaves the plane D skill panel closed, so its bar and labels are inactive too.
        ev.m_PlaneDSkillPanel = Panel("m_PlaneDSkillPanel", ui);
        ev.m_PlaneDSkillProgressBar = Slider("m_PlaneDSkillProgressBar", ev.m_PlaneDSkillPanel, 1, -1, 0.7f);
        ev.m_PlaneDSkillDesLabel = Label("m_PlaneDSkillDesLabel", ev.m_PlaneDSkillPanel, "", -1.2f, 0.7f);
        ev.m_PlaneDSkillCDLabel = Label("m_PlaneDSkillCDLabel", ev.m_PlaneDSkillPanel, "", -0.8f, 0.7f);
        // One pause button object is held by NGUIEvent, Game and, further down, the guide.
        GameObject pauseBtn = Button("m_PauseBtn", ui, ev, "InputPauseBtn", 1.4f, 0.9f).gameObject;
        ev.m_PauseBtn = pauseBtn;
        game.m_PauseBtn = pauseBtn;
        game.m_HelpBtn = Button("m_HelpBtn", ui, ev, "InputHelpBtn", 1.2f, 0.9f).gameObject;

        // Pause: continue, settings, ranking, home.
        ev.m_PausePanel = Panel("m_PausePanel", ui);
        Button("InputContinueBtn", ev.m_PausePanel, ev, "InputContinueBtn", 0, 0.3f);
        GameObject setBtn = Button("m_SetBtn", ev.m_PausePanel, ev, "InputSetSystemBtn", 0, 0.1f).gameObject;
        Button("InputRankBtn", ev.m_PausePanel, ev, "InputRankBtn", 0, -0.1f);
        Button("InputGBHomeBtn", ev.m_PausePanel, ev, "InputGBHomeBtn", 0, -0.3f);
        // SettingsPanel registers the volume slider's handler in SliderHandlers, which is why the
        // Clear at the top must come before it.
        SettingsPanel(ev, ui);
        RankPanel(ev, game, ui);

        // Help: the picture of the controls of the current mode.
        ev.m_HelpPanel = Panel("m_HelpPanel", ui);
        ev.m_HelpBtnSprite = Sprite("m_HelpBtnSprite", ev.m_HelpPanel);
        ev.m_HelpJoyStickSprite = Sprite("m_HelpJoyStickSprite", ev.m_HelpPanel);
        Button("InputCloseHelpBtn", ev.m_HelpPanel, ev, "InputCloseHelpBtn", 0.8f, 0.6f);

        // Revive: countdown, revives left, price, balance.
        GameObject recover = Panel("m_RecoverPanel", ui);
        ev.m_RecoverPanel = recover;
        game.m_RecoverPanel = recover;
        game.m_RecoverCountDownHintLabel = Label("m_RecoverCountDownHintLabel", recover, "", 0, 0.4f);
        ev.m_RecoverCountLabel = Label("m_RecoverCountLabel", recover, "", 0, 0.2f);
        ev.m_RecoverHintLabel = Label("m_RecoverHintLabel", recover, "", 0, 0);
        ev.m_RecoverDiamondLabel = Label("m_RecoverDiamondLabel", recover, "0", 0.6f, 0.6f);
        Button("InputRecoverYesBtn", recover, ev, "InputRecoverYesBtn", -0.3f, -0.3f);
        Button("InputRecoverNoBtn", recover, ev, "InputRecoverNoBtn", 0.3f, -0.3f);

        GameObject store = StorePanel(ev, ui);
        // This label is placed inside the store panel, so it is active only while the store is
        // open.
        ev.m_DiamondCountLabel = Label("m_DiamondCountLabel", store, "0", -0.9f, 0.6f);

        // A new record: the name to submit it under, and sharing it.
        GameObject record = Panel("m_RecordBreakPanel", ui);
        // NGUIEvent gets the UIPanel component, Game gets the GameObject.
        ev.m_RecordBreakPanel = record.GetComponent<UIPanel>();
        game.m_RecordBreakPanel = record;
        ev.m_SubmitScoreInput = Input("m_SubmitScoreInput", record);
        ev.m_SubmitScoreHintLabel = Label("m_SubmitScoreHintLabel", record, "", 0, 0.2f);
        ev.m_SubmitScoreBtn = Button("m_SubmitScoreBtn", record, ev, "InputSubmitScore", -0.3f, -0.3f);
        ev.m_CancelSubmitScoreBtn = Button("m_CancelSubmitScoreBtn", record, ev, "InputCancelSubmitScore", 0.3f, -0.3f);
        Button("InputShareBtn", record, ev, "InputShareBtn", 0, -0.5f);

        // The answer of a share.
        GameObject share = Panel("m_ShareCBPanel", ui);
        ev.m_ShareCBPanel = share.GetComponent<UIPanel>();
        ev.m_ShareCBLabel = Label("m_ShareCBLabel", share);
        GameObject shareSure = Button("InputShareCBSureBtn", share, ev, "InputShareCBSureBtn", 0, -0.3f).gameObject;
        // The button's caption is its own label object, a child of the share-answer button.
        ev.m_ShareCBBtnLabel = Label("m_ShareCBBtnLabel", shareSure, "确定");

        // After the flight: again, or home.
        game.m_AgainBtn = Obj("m_AgainBtn", ui);
        Button("InputAgainBtn", game.m_AgainBtn, ev, "InputAgainBtn", -0.3f, 0);
        Button("InputGBHomeBtn", game.m_AgainBtn, ev, "InputGBHomeBtn", 0.3f, 0);
        game.m_AgainBtn.SetActive(false);

        // The flight tutorial (a new player).
        GuidePanel(ev, guide, ui, "", true);
        guide.m_BackGround = Sprite("m_BackGround", ev.m_NoviceGuidePanel).gameObject;
        guide.m_Plane = ship;
        guide.m_LeftControl = left;
        guide.m_RightControl = right;
        guide.m_FluctuationMoveControl = upDown;
        guide.m_SkillBtn = ev.m_SkillCDBtn.gameObject;
        guide.m_PauseBtn = pauseBtn;
        guide.m_SetBtn = setBtn;
        // The guide is given the first asteroid and energy templates (kind A).
        guide.m_Asteroid = asteroids[0];
        guide.m_Energy = energies[0];

        // LoadPanel runs last, so the loading panel and its icon come after every other UI object.
        LoadPanel(game, ui);
    }

    // An asteroid spawner at x, 50 ahead; its scale (width x height) is the box the asteroids start in.
    static void Spawner(string name, string tag, float x, float width, float height, GameObject[] asteroids, GameObject ship)
    {
        GameObject go = Obj(name, null, x, 0.05f, 50, tag);
        go.transform.localScale = new Vector3(width, height, 1);
        CreateAsteroid create = go.AddComponent<CreateAsteroid>();
        // The check is on the spawner's x: the middle one (x 0) gets 1.5, either side (x -4 or 4)
        // gets 3.
        create.m_CreateSpeed = x == 0 ? 1.5f : 3f;
        create.m_MinCreateSpeed = 0.5f;
        create.m_MaxCreateCount = 3;
        create.m_MoveSpeed = 10;
        create.m_MaxMoveSpeed = 20;
        create.m_MinScale = 1;
        create.m_MaxScale = 2;
        create.m_AsteroidObj = asteroids;
        // Every spawner gets the same three templates and the same ship object.
        create.m_Plane = ship;
    }

    // An EasyTouch button that sends down / up to the EasyTouchEvent object.
    static GameObject Control(string name, string tag, GameObject parent, GameObject receiver, string down, string up, float x)
    {
        // Every control sits on y -0.7; only x differs.
        GameObject go = Obj(name, parent, x, -0.7f, 0, tag);
        EasyButton button = go.AddComponent<EasyButton>();
        button.receiverGameObject = receiver;
        button.downMethodName = down;
        button.upMethodName = up;
        return go;
    }
}
