// The host's part, standing in for Unity's scenes and loop: the makers the scene builders share (objects, widgets, prefabs, common panels).
using System.Collections.Generic;
using UnityEngine;

public static class Build
{
    // What each slider's change runs, as NGUI's onChange would (slide NAME VALUE); the builders refill it per scene.
    public static readonly Dictionary<UISlider, EventDelegate> SliderHandlers = new Dictionary<UISlider, EventDelegate>();

    // A scene object under parent (or at the root) at local position (x, y, z).
    public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = null)
    {
        GameObject go = new GameObject(name);
        if (tag != null) go.tag = tag;
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    // A panel the scripts open and close; it starts closed unless open.
    public static GameObject Panel(string name, GameObject parent, bool open = false)
    {
        GameObject go = Obj(name, parent);
        go.AddComponent<UIPanel>();
        if (!open) go.SetActive(false);
        return go;
    }

    public static UILabel Label(string name, GameObject parent, string text = "", float x = 0, float y = 0)
    {
        UILabel label = Obj(name, parent, x, y).AddComponent<UILabel>();
        label.text = text;
        return label;
    }

    public static UISprite Sprite(string name, GameObject parent, float x = 0, float y = 0)
    {
        return Obj(name, parent, x, y).AddComponent<UISprite>();
    }

    public static UISlider Slider(string name, GameObject parent, float value = 1, float x = 0, float y = 0)
    {
        UISlider slider = Obj(name, parent, x, y).AddComponent<UISlider>();
        slider.value = value;
        return slider;
    }

    // A button (a blank sprite with a UIButton) whose click runs target's handler; no handler when target is null.
    public static UIButton Button(string name, GameObject parent, MonoBehaviour target, string handler, float x = 0, float y = 0, string tag = null)
    {
        GameObject go = Obj(name, parent, x, y, 0, tag);
        go.AddComponent<UISprite>();
        UIButton button = go.AddComponent<UIButton>();
        if (target != null) button.onClick.Add(new EventDelegate(target, handler));
        return button;
    }

    public static UIInput Input(string name, GameObject parent)
    {
        return Obj(name, parent).AddComponent<UIInput>();
    }

    // A template outside the scene, as a prefab in the project; Instantiate copies it in.
    public static GameObject Prefab(string name, string tag = null)
    {
        GameObject go = Host.CreatePrefab(name);
        if (tag != null) go.tag = tag;
        return go;
    }

    // A sound object template: an AudioSource holding the clip.
    public static GameObject AudioPrefab(string name, string tag = null)
    {
        GameObject go = Prefab(name, tag);
        go.AddComponent<AudioSource>().clip = Clip(name);
        return go;
    }

    // A particle effect template (explosions, glows), nothing drawn.
    public static GameObject EffectPrefab(string name, string tag = null)
    {
        GameObject go = Prefab(name, tag);
        go.AddComponent<ParticleSystem>().startSize = 1;
        return go;
    }

    public static AudioClip Clip(string name)
    {
        AudioClip clip = new AudioClip();
        clip.name = name;
        return clip;
    }

    // A model: a plain renderer (white, 1 unit) under parent.
    public static GameObject Model(string name, GameObject parent, string tag = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject go = Obj(name, parent, x, y, z, tag);
        go.AddComponent<Renderer>();
        return go;
    }

    // The event object of every scene (tag EventObj) with Game, its background (scrolling far behind) and music templates.
    public static Game EventObj()
    {
        GameObject ev = Obj("EventObj", null, 0, 0, 0, GameTag.EventObj);
        Game game = ev.AddComponent<Game>();
        GameObject background = Prefab("BackGround", GameTag.BackGround);
        Renderer plane = background.AddComponent<Renderer>();
        plane.bounds = new Bounds(Vector3.zero, new Vector3(400, 400, 1));
        background.AddComponent<BackGroundMove>().m_moveSpeed = 2;
        game.m_BackGround = background;
        game.m_GameBGAudio = AudioPrefab("GameBGAudio", GameTag.GameBGAudio);
        game.m_GameBGStartAudio = Clip("StartMusic");
        game.m_GameBGPlayAudio = Clip("PlayMusic");
        return game;
    }

    // The loading panel with its spinning icon, closed until Game.LoadCanNotDoAny opens it.
    public static void LoadPanel(Game game, GameObject ui)
    {
        game.m_LoadPanel = Panel("m_LoadPanel", ui);
        game.m_LoadIcon = Sprite("m_LoadIcon", game.m_LoadPanel);
    }

    // The settings panel: volume slider and its % label, the two control switches, the close button.
    public static void SettingsPanel(NGUIEvent ev, GameObject ui)
    {
        GameObject panel = Panel("m_SetSystemPanel", ui);
        ev.m_SetSystemPanel = panel;
        ev.m_AudioLabel = Label("m_AudioLabel", panel, "音量", -0.5f, 0.3f);
        ev.m_ChooseControlLabel = Label("m_ChooseControlLabel", panel, "请选择操作方式", -0.5f, 0.3f);
        ev.m_ChooseControlLabel.gameObject.SetActive(false);
        ev.m_AudioSlider = Slider("m_AudioSlider", panel, 1, 0, 0.3f);
        SliderHandlers[ev.m_AudioSlider] = new EventDelegate(ev, "UpdateAudioSlider");
        ev.m_AudioSizeLabel = Label("m_AudioSizeLabel", panel, "100%", 0.6f, 0.3f);
        ev.m_ChangeJoyStickBtn = Button("m_ChangeJoyStickBtn", panel, ev, "InputChangeJoystickBtn", -0.3f, 0);
        ev.m_ChangeBtnJoyStickBtn = Button("m_ChangeBtnJoyStickBtn", panel, ev, "InputChangeBtnJoystickBtn", 0.3f, 0);
        Button("InputCloseSetSystemBtn", panel, ev, "InputCloseSetSystemBtn", 0.8f, 0.6f);
    }

    // The diamond store: the five offers, the purchase answer and the close button.
    public static GameObject StorePanel(NGUIEvent ev, GameObject ui)
    {
        GameObject store = Panel("m_BuyDiamondPanel", ui);
        ev.m_BuyDiamondPanel = store;
        ev.m_DiamondBuyPanel = Panel("m_DiamondBuyPanel", store, true);
        string[] offers = { "A", "B", "C", "D", "E" };
        for (int i = 0; i < offers.Length; i++)
        {
            Button("InputBuyBtn_" + offers[i], ev.m_DiamondBuyPanel, ev, "InputBuyBtn_" + offers[i], -0.8f + 0.4f * i, 0);
        }
        ev.m_DiamondBuyCallBackPanel = Panel("m_DiamondBuyCallBackPanel", store);
        ev.m_StoreBuyStateHintLabel = Label("m_StoreBuyStateHintLabel", ev.m_DiamondBuyCallBackPanel);
        Button("InputBuyDiamondCBSureBtn", ev.m_DiamondBuyCallBackPanel, ev, "InputBuyDiamondCBSureBtn", 0, -0.3f);
        Button("InputCloseStoreBtn", store, ev, "InputCloseStoreBtn", 0.8f, 0.6f);
        return store;
    }

    // The ranking panel (RankScript) and its first row of four labels under a scroll view; later rows are copies.
    public static RankScript RankPanel(NGUIEvent ev, Game game, GameObject ui)
    {
        GameObject panel = Panel("m_RankPanel", ui);
        ev.m_RankPanel = panel;
        RankScript rank = panel.AddComponent<RankScript>();
        GameObject view = Obj("m_ParentScrollView", panel, 0, 0.5f);
        rank.m_ParentScrollView = view.transform;
        rank.m_RankRVLabel = Label("m_RankRVLabel", view, "", -0.6f, 0).gameObject;
        rank.m_RankNVLabel = Label("m_RankNVLabel", view, "", -0.3f, 0).gameObject;
        rank.m_RankSVLabel = Label("m_RankSVLabel", view, "", 0.2f, 0).gameObject;
        rank.m_RankUVLabel = Label("m_RankUVLabel", view, "", 0.6f, 0).gameObject;
        Button("InputCloseRankBtn", panel, ev, "InputCloseRankBtn", 0.8f, 0.6f);
        ev.m_RankScript = rank;
        game.m_RankScript = rank;
        return rank;
    }

    // The novice guide panel (closed until NGUIEvent.OpenNoviceGuide) with its hint label, arrow and, if wanted, hint button.
    public static NoviceGuide GuidePanel(NGUIEvent ev, NoviceGuide guide, GameObject ui, string hint, bool hintButton)
    {
        GameObject panel = Panel("m_NoviceGuidePanel", ui);
        panel.AddComponent<AudioSource>().clip = Clip("GuideClick");
        ev.m_NoviceGuidePanel = panel;
        guide.m_NoviceGuidePanel = panel;
        guide.m_HintLabel = Label("m_HintLabel", panel, hint, 0, -0.5f).gameObject;
        if (hintButton) guide.m_NoviceHintBtn = Button("m_NoviceHintBtn", panel, null, null, 0.7f, -0.7f).gameObject;
        guide.m_Arrow = Sprite("m_Arrow", panel).gameObject;
        return guide;
    }
}
