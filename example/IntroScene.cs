// The host's part, standing in for Unity's scenes and loop: the first scene (the story, then sign-in), as its scene file made it.
using UnityEngine;
using static Build;

public static class IntroScene
{
    public static void Build()
    {
        SliderHandlers.Clear();
        Game game = EventObj();
        GameObject ui = Obj("UI Root");
        // The story and sign-in script on its own object, so the SDK's answer reaches it alone.
        IntroductionScripts intro = Obj("Introduction", ui).AddComponent<IntroductionScripts>();

        // The whole screen is a button: a tap skips the story.
        Button("InputScreen", ui, intro, "InputScreen");
        // The story starts below the screen (y -2) and scrolls up to -0.1 in about ten seconds.
        intro.m_IntroductionLabel = Label("m_IntroductionLabel", ui, "", 0, -2f);
        intro.m_moveSpeed = 0.2f;
        intro.m_ShieldSprite = Sprite("m_ShieldSprite", ui);
        intro.m_ShieldSprite.alpha = 0;
        intro.m_LoginBtn = Button("m_LoginBtn", ui, intro, "InputLoginBtn", 0, -0.6f).gameObject;
    }
}
