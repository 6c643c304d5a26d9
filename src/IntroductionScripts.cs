/*
 * Drives the intro scene: a story label scrolls upward until it reaches y = -0.1, which starts an
 * AnySDK login once. Login result 2 fades a cover sprite in and the label out, then sets the
 * global state to the start screen and loads StartScene, keeping the background and music objects
 * alive. Result codes 3, 5 and 6 show a login button that retries. A first screen tap jumps the
 * label straight to its stop point.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using anysdk;


public class IntroductionScripts : MonoBehaviour
{
    public UILabel m_IntroductionLabel;
    public float m_moveSpeed;
    public UISprite m_ShieldSprite;
    public GameObject m_LoginBtn;
    /// <summary>
    /// m_OpenShield is set by login result 2 and turns on the per-frame fade, while m_OpenRepeat
    /// ensures the listener and login call happen only once.
    /// </summary>
    bool m_OpenShield = false;
    bool m_OpenRepeat = false;
    private int m_LogClickCount = 0;
    // Use this for initialization
    void Start()
    {
        m_IntroductionLabel.text = "\n   　在人类第四次对仙女座大星系NGC227-2号文明反入侵作战中,“远征”号星际母舰携带大量后勤补给从银河系NO.153号传送门空间跳跃进入仙女座星系过程中,遭遇时空乱流,母舰遭遇重创失去动力系统，被卷入未知的乱流轨道。\n\n"
                                 + "     几次建立星际坐标投放传送门失败后,仅剩的几艘飞船被放出,他们要安全穿越乱流去寻找稳定的太空环境来投放星际坐标来引导母舰投放传送门。\n\n"
                                 + "     整艘母舰的命运就维系在这几艘飞船上。而你作为人类的王牌飞行员，被选派参与这次名为“希望”的援救行动......";
        m_LoginBtn.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // The label moves up by m_moveSpeed units per second; once it reaches or passes -0.1 it is
        // snapped back to exactly -0.1, so the move below stops.
        if (m_IntroductionLabel.transform.position.y >= -0.1f && !m_OpenRepeat)
        {
            m_IntroductionLabel.transform.position = new Vector3(m_IntroductionLabel.transform.position.x,
                                                         -0.1f,
                                                        m_IntroductionLabel.transform.position.z);
            m_OpenRepeat = true;
            AnySDKUser.getInstance().setListener(this, "UserExternalCall");
            AnySDKUser.getInstance().login();
        }

        if (m_IntroductionLabel.transform.position.y < -0.1f)
        {
            m_IntroductionLabel.transform.Translate(Vector3.up * Time.deltaTime * m_moveSpeed);
        }
        if (m_OpenShield)
        {
            // Alpha changes by 0.01 per frame, not per second, so from 0 the cover takes 100
            // frames to become opaque, and longer at lower frame rates.
            m_ShieldSprite.alpha += 0.01f;
            m_IntroductionLabel.alpha -= 0.01f;
            if (m_ShieldSprite.alpha >= 1.0f)
            {
                m_OpenShield = false;

                Globe.Game_Sate = GameEnum.GAME_STATE_START;
                // These two tagged objects are marked to survive the scene load, so the background
                // and music carry over into StartScene.
                DontDestroyOnLoad(GameObject.FindGameObjectWithTag(GameTag.BackGround));
                DontDestroyOnLoad(GameObject.FindGameObjectWithTag(GameTag.GameBGAudio));
                Application.LoadLevel("StartScene");
            }
        }
    }

    void InvokeOpenShieldCallBack()
    {
        m_OpenShield = true;
        CancelInvoke("InvokeOpenShieldCallBack");
    }

    public void InputScreen()
    {
        // Only the first tap acts: it places the label at -0.1, and the next Update sees it there
        // and starts the login.
        m_LogClickCount++;
        if (m_LogClickCount >= 2)
        {
            return;
        }
        m_IntroductionLabel.transform.position = new Vector3(m_IntroductionLabel.transform.position.x,
                                                         -0.1f,
                                                         m_IntroductionLabel.transform.position.z);
    }

    public void InputLoginBtn()
    {
        AnySDKUser.getInstance().login();
        m_LoginBtn.SetActive(false);
    }
    void UserExternalCall(string msg)
    {
        Debug.Log("UserExternalCall(" + msg + ")");
        Dictionary<string, string> message = AnySDKUtil.stringToDictionary(msg);
        // The message must hold "code" and "msg" keys with a numeric code; a missing key or a
        // non-numeric code throws.
        int code = Convert.ToInt32(message["code"]);
        string strMsg = message["msg"];

        switch (code)
        {
            case 0:
                break;
            case 1:
                break;
            case 2:
                m_OpenShield = true;
                break;
            case 3:
            case 5:
            case 6:
                m_LoginBtn.SetActive(true);
                break;
            case 7:
                break;
            case 8:
                break;
            case 9:
                break;
            case 10:
                break;
            case 11:
                break;
            case 12:
                break;
            case 13:
                break;
            case 14:
                break;
            case 15:
                break;
            case 16:
                break;
            case 17:
                break;
            default:
                break;
        }
    }
}
