/*
 * Handles the button presses and UI callbacks of the plane-select, upgrade and play scenes,
 * keeping NGUI widgets in step with the static counters on Globe. Most resource changes follow one
 * path: compare the usable amount (stored count minus Globe.Game_Crypt), change both the stored
 * counter and its _Show twin, block input with Game.LoadCanNotDoAny(true), then POST the machine
 * ID with a star-joined ChangeKey/ChangeValue pair and unblock in the request callback. Start
 * chooses which widgets to set up from Globe.Game_Sate, and Update drives the skill cooldown bar
 * and the volume slider every frame. Scene changes, delayed button states and countdowns run as
 * InvokeRepeating callbacks that cancel themselves by name once they have done their work.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using BestHTTP;

/// <summary>
/// One component serves several scenes, so many widget fields are null in a given scene; the
/// methods that can run outside their own scene check for null before touching them.
/// </summary>
public class NGUIEvent : MonoBehaviour {

    //ChoosePlaneScene
    public ChoosePlane m_ChoosePlane;
    /// <summary>
    /// Used only on the upgrade scene; its m_UGChangeValue array records what the current unsaved
    /// upgrade session has spent and raised.
    /// </summary>
    public UpgradePlane m_UpgradePlane;
    public RankScript m_RankScript;
    /// <summary>
    /// The play-scene plane; skill release, recovery and cloak state changes are passed to it.
    /// </summary>
    public PlaneControl m_PlaneControl;
    //playScene
    public GameObject m_PauseBtn;
    public GameObject m_PausePanel;
    public GameObject[] m_AttachAudioObj;
    public UISlider m_AudioSlider;
    public UILabel m_AudioSizeLabel;
    public UISlider m_ArmorSlider;
    public UILabel m_ArmorSliderLabel;
    public UILabel m_EnergyCountLabel;
    public UILabel m_SkillLabel;
    public UIPanel m_UnlockHintPanel;
    public UIButton m_SkillCDBtn;
    public UIButton m_SkillJCDBtn;
    public UISlider m_SkillCDprogressBar;
    public UILabel m_DiamondCountLabel;
    public UILabel m_SkillCountLabel;
    public UILabel m_StoreBuyStateHintLabel;
    public GameObject[] m_StartPlane;
    public UISlider m_StartArmorProgressBar;
    public UISlider m_StartSpeedProgressBar;
    public UILabel m_StartArmorVLabel;
    public UILabel m_StartSpeedVLabel;
    public GameObject m_SetSystemPanel;
    public UILabel m_ChooseControlLabel;
    public UILabel m_AudioLabel;
    public GameObject m_RecoverPanel;
    public GameObject m_BuyDiamondPanel;
    public UIPanel m_BuyActionPointsPanel;
    public UILabel m_BuyActionPointsLabel;
    public GameObject m_DiamondBuyPanel;
    public GameObject m_DiamondBuyCallBackPanel;
    public UILabel m_RecoverCountLabel;
    public UILabel m_RecoverHintLabel;
    public UILabel m_RecoverDiamondLabel;
    public UIPanel m_RecordBreakPanel;
    public UIInput m_SubmitScoreInput;
    public UILabel m_SubmitScoreLabel;
    public UILabel m_SubmitScoreHintLabel;
    public UIButton m_SubmitScoreBtn;
    public UIButton m_CancelSubmitScoreBtn;
    public UIPanel m_UgHintPanel;
    public UILabel m_UgHintLabel;
    public UIPanel m_UgSuccessCallBackPanel;
    public UIPanel m_UgNHintPanel;
    public GameObject m_GoBuyDiamondBtn;
    public GameObject m_RankPanel;
    public UIButton m_UGSaveBtn;
    public UIButton m_UGResetBtn;
    public UIButton m_ChangeJoyStickBtn;
    public UIButton m_ChangeBtnJoyStickBtn;

    public GameObject m_PlaneDSkillPanel;
    public UISlider m_PlaneDSkillProgressBar;
    public UILabel m_PlaneDSkillCDLabel;
    public UILabel m_PlaneDSkillDesLabel;

    public UILabel m_RecordScoreLabel;
    public UISlider m_RecordScoreSlider;
    public UILabel m_RecordBreakLabel;

    public UISprite m_ISkillSprite;

    public GameObject m_HelpPanel;
    public UISprite m_HelpBtnSprite;
    public UISprite m_HelpJoyStickSprite;

    public UIPanel m_ShareCBPanel;
    public UILabel m_ShareCBLabel;
    public UILabel m_ShareCBBtnLabel;

    public GameObject m_NoviceGuidePanel;

    public UIPanel m_ExchangeCodePanel;
    public UIInput m_ExchangeCodeInput;
    public UIButton m_ExchangeCodeSureBtn;
    public UILabel m_ExchangeCodeSucceedLabel;
    public UILabel m_ExchangeCodeHintLabel;
    /// <summary>
    /// Copy of the last code sent for checking, kept so the success callback can report it in the
    /// analytics event.
    /// </summary>
    private string m_ExchangeCode;

    /// <summary>
    /// Seconds left in the current plane-D phase; counted down by 0.01 per tick in PlaneDCloak or
    /// RegainPlaneDCloak.
    /// </summary>
    private float m_PlaneDSkillCD;

    /// <summary>
    /// True only when the share panel is offering the first-share reward, which makes the panel's
    /// button send the reward request instead of just closing.
    /// </summary>
    private bool m_ShareSuccess;
    /// <summary>
    /// Set after a revive attempt with too few diamonds; the next press of the revive button then
    /// opens the store instead of checking again.
    /// </summary>
    private bool m_GoBuyDiamond;//购买钻石标记

    /// <summary>
    /// Two-press pattern: once an unlock fails for lack of currency this is set, so the next
    /// confirm press closes the panel instead of retrying.
    /// </summary>
    private bool m_CloseUnlockPanel;//解锁飞船
    /// <summary>
    /// Same two-press pattern as m_CloseUnlockPanel for the buy-action-points panel.
    /// </summary>
    private bool m_CloseBuyActionPointsPanel;

    /// <summary>
    /// Found in Start from the object tagged EventObj; many handlers assume it was found.
    /// </summary>
    private Game m_Game;

    /// <summary>
    /// Read by ChangeScene when its delayed invoke fires; set just before each
    /// InvokeRepeating("ChangeScene", ...).
    /// </summary>
    private string m_ChangeSceneName;//待转换的场景名

    /// <summary>
    /// Ticks counted by UpdateRecordSlider since the play scene started; compared with the stored
    /// best score to fill the record slider.
    /// </summary>
    private int m_LocalTopScore;//本地最高记录

    /// <summary>
    /// Chooses which unlock path InputConfirmUnlockBtn runs and which analytics branch
    /// OnUnlockRequestArrived takes; note InputUDUnlockBtn sets 1 and InputUEUnlockBtn sets 2,
    /// while UDUnlockDisPose spends diamonds and UEUnlockDisPose spends energy.
    /// </summary>
    private int m_UnlockType;//1能量解锁2体力解锁

    /// <summary>
    /// Amount of diamonds in the pack chosen by BuyDispose, held until the payment callback adds
    /// it.
    /// </summary>
    private int m_BuyDiamondCount;
    /// <summary>
    /// Price of the chosen pack, passed to the payment analytics call on success.
    /// </summary>
    private int m_BuyDiamondSum;

    //升级界面
    private bool m_UgIsBackCancel;

    /// <summary>
    /// Scheduled by InvokeRepeating with a 0.2 s delay; cancelling itself first means the level is
    /// loaded once rather than again every second.
    /// </summary>
    private void ChangeScene()
    {
        CancelInvoke("ChangeScene");
        Application.LoadLevel(m_ChangeSceneName);
    }

    #region startGame按钮

    /// <summary>
    /// Spends one action point when the start button is pressed; both the stored and displayed
    /// counters drop together.
    /// </summary>
    public void InputStartGameBtn()
    {
        Globe.Game_Action_Points--;
        Globe.Game_Action_Points_Show--;

        // With the Game_Crypt offset removed, this runs when at least 9 points remain after the
        // decrement, e.g. 10 points before the press leaves 9 and stamps the server time.
        if (Globe.Game_Action_Points >= Globe.Game_Crypt + 9)
        {
            Globe.Game_Action_Points_Server_Time = DateTime.Now;
        }

        // Any non-negative remaining amount syncs the new total to the server through Game.
        if (Globe.Game_Action_Points >= Globe.Game_Crypt)
        {
            m_Game.RequestActionPointsServer();
        }
    }

    /// <summary>
    /// Leaves for the play scene; destroying the menu background audio here stops it carrying over,
    /// unlike the upgrade and home transitions which keep it alive with DontDestroyOnLoad.
    /// </summary>
    public void StartGame()
    {
        Globe.Game_Sate = GameEnum.GAME_STATE_PLAY_START;
        
        m_ChangeSceneName = "PlayScene";

        Destroy(GameObject.FindGameObjectWithTag("GameBGAudio"));

        InvokeRepeating("ChangeScene", 0.2f, 1.0f);
    }
    #endregion

    #region 购买钻石
    //钻石添加
    public void InputDiamondBtn()
    {
        m_BuyDiamondPanel.active = true;
    }

    //点击购买体力按钮
    public void InputActionPointsBtn()
    {
        m_BuyActionPointsPanel.active = true;
    }

    /// <summary>
    /// First press with enough diamonds buys; with too few it shows the shortage text and arms
    /// m_CloseBuyActionPointsPanel so the second press just closes the panel.
    /// </summary>
    public void InputConfirmBuyActionPointsBtn()//购买体力确定
    {
        if (m_CloseBuyActionPointsPanel)
        {
            InputCancelBuyActionPointsBtn();
        }
        else
        {
            // The price is fixed at 20 diamonds for 2 points; e.g. 25 usable diamonds pass this
            // check, 19 do not.
            if (Globe.Game_Diamond_Count - Globe.Game_Crypt < 20)//钻石不足
            {
                m_BuyActionPointsLabel.text = "钻石不足,购买失败！";
                m_CloseBuyActionPointsPanel = true;
            }
            else
            {
                m_Game.LoadCanNotDoAny(true);

                // Keys and values are matched by position across the star separators, so this
                // sends new points and new diamond balance without the Game_Crypt offset, e.g. 3
                // usable points and 50 usable diamonds send "5*30".
                string key = "actionpoints*diamondamount";
                string value = (Globe.Game_Action_Points + 2 - Globe.Game_Crypt) + "*" + (Globe.Game_Diamond_Count - Globe.Game_Crypt - 20);

                HTTPRequest request = new HTTPRequest(new Uri(Globe.Game_Server_Change_Data_Path), HTTPMethods.Post, OnBuyActionPointsArrived);
                request.AddField("MachineID", Globe.Game_Machine_ID);
                request.AddField("ChangeKey", key);
                request.AddField("ChangeValue", value);
                request.Send();
            }
        }
    }

    //购买体力返回
    private void OnBuyActionPointsArrived(HTTPRequest req, HTTPResponse resp)
    {
        m_Game.LoadCanNotDoAny(false);

        Globe.Game_Action_Points += 2;
        Globe.Game_Action_Points_Show += 2;

        Globe.Game_Diamond_Count -= 20;
        Globe.Game_Diamond_Count_Show -= 20;

        UpdateDiamondCountShow();

        // Refreshes the action-point display on the plane-select scene, the only scene where this
        // panel exists.
        m_ChoosePlane.UpdateActionPoints();

        InputCancelBuyActionPointsBtn();
    }

    //购买体力取消
    public void InputCancelBuyActionPointsBtn()
    {
        m_BuyActionPointsPanel.active = false;
        m_BuyActionPointsLabel.text = "是否消费20钻石购买2点体力？";
        m_CloseBuyActionPointsPanel = false;
    }
    #endregion

    #region 飞船升级

    //升级飞船
    public void InputUpgradeBtn()//选择飞船界面：升级飞船
    {
        Globe.Game_Sate = GameEnum.GAME_STATE_UPGRADE;

        DontDestroyOnLoad(GameObject.FindGameObjectWithTag("GameBGAudio"));

        m_ChangeSceneName = "UpgradeScene";
        InvokeRepeating("ChangeScene", 0.2f, 1.0f);
    }

    //解锁飞船
    public void InputUDUnlockBtn()//选择飞船界面：解锁飞船 钻石
    {
        //显示解锁提示栏
        m_UnlockType = 1;
        m_ChoosePlane.SetUnlockHintLabel(m_UnlockType, string.Empty);
        m_UnlockHintPanel.active = true;
    }

    public void InputUEUnlockBtn()//选择飞船界面：解锁飞船 体力
    {
        m_UnlockType = 2;
        m_ChoosePlane.SetUnlockHintLabel(m_UnlockType, string.Empty);
        m_UnlockHintPanel.active = true;
    }

    /// <summary>
    /// Clearing m_CloseUnlockPanel here lets the next unlock attempt check currency again.
    /// </summary>
    public void InputCancelUnlockBtn()//取消解锁
    {
        m_UnlockHintPanel.active = false;
        m_CloseUnlockPanel = false;
    }

    //解锁飞船确定
    public void InputConfirmUnlockBtn()
    {
        if (m_UnlockType == 1)
        {
            UDUnlockDisPose();
        }
        else
        {
            UEUnlockDisPose();
        }
    }

    /// <summary>
    /// The unlock is applied locally before the request is sent: the plane is marked owned and
    /// diamonds are deducted, then the new state is posted and OnUnlockRequestArrived closes the
    /// panel.
    /// </summary>
    public void UDUnlockDisPose()//解锁处理 购买钻石解锁
    {
        if (m_CloseUnlockPanel)
        {
            InputCancelUnlockBtn();
        }
        else
        {
            int diamondCount = m_ChoosePlane.UnlockNeedDiamon();

            if (Globe.Game_Diamond_Count - Globe.Game_Crypt < diamondCount)//钻石不足
            {
                m_ChoosePlane.SetUnlockHintLabel(1, "钻石不足，无法解锁！");
                m_CloseUnlockPanel = true;
            }
            else
            {
                Globe.Game_Plane_Data_List[Globe.list_currentIndex].m_Own = 1;
                Globe.Game_Diamond_Count -= diamondCount;
                Globe.Game_Diamond_Count_Show -= diamondCount;

                m_ChoosePlane.m_Index = -2;
                UpdateDiamondCountShow();
                m_Game.LoadCanNotDoAny(true);

                // Plane keys use a 1-based number, e.g. list index 2 builds
                // "ship3unlock*diamondamount" with value "1*" plus the remaining usable diamonds.
                string key = "ship" + (Globe.list_currentIndex + 1) + "unlock*diamondamount";
                string value = "1*" + (Globe.Game_Diamond_Count - Globe.Game_Crypt);

                HTTPRequest request = new HTTPRequest(new Uri(Globe.Game_Server_Change_Data_Path), HTTPMethods.Post, OnUnlockRequestArrived);
                request.AddField("MachineID", Globe.Game_Machine_ID);
                request.AddField("ChangeKey", key);
                request.AddField("ChangeValue", value);
                request.Send();
            }
        }
    }

    /// <summary>
    /// Energy counterpart of UDUnlockDisPose, with the same two-press failure handling and
    /// local-then-server ordering.
    /// </summary>
    public void UEUnlockDisPose()//解锁处理 能量解锁
    {
        if (m_CloseUnlockPanel)
        {
            InputCancelUnlockBtn();
        }
        else
        {
            int energyCount = m_ChoosePlane.UnlockNeedEnergy();

            if (Globe.Game_Energy_Count - Globe.Game_Crypt < energyCount)//能量不足
            {
                m_ChoosePlane.SetUnlockHintLabel(2, "能量不足，无法解锁！");
                m_CloseUnlockPanel = true;
            }
            else
            {
                Globe.Game_Plane_Data_List[Globe.list_currentIndex].m_Own = 1;
                Globe.Game_Energy_Count -= energyCount;
                Globe.Game_Energy_Count_Show -= energyCount;

                m_ChoosePlane.m_Index = -2;
                UpdateEnergyCountLabel();
                m_Game.LoadCanNotDoAny(true);

                string key = "ship" + (Globe.list_currentIndex + 1) + "unlock*energyamount";
                string value = "1*" + (Globe.Game_Energy_Count - Globe.Game_Crypt);

                HTTPRequest request = new HTTPRequest(new Uri(Globe.Game_Server_Change_Data_Path), HTTPMethods.Post, OnUnlockRequestArrived);
                request.AddField("MachineID", Globe.Game_Machine_ID);
                request.AddField("ChangeKey", key);
                request.AddField("ChangeValue", value);
                request.Send();
            }
        }
    }

    /// <summary>
    /// Only the energy path reports spending to analytics, recomputing the price from ChoosePlane
    /// and sending the remaining usable energy as the balance.
    /// </summary>
    private void OnUnlockRequestArrived(HTTPRequest req, HTTPResponse resp)
    {
        if (m_UnlockType == 1)//钻石解锁
        {
        }
        else//能量解锁
        {
            DCCoin.lost("能量解锁飞船", "能量", m_ChoosePlane.UnlockNeedEnergy(), Globe.Game_Energy_Count - Globe.Game_Crypt);
        }

        m_Game.LoadCanNotDoAny(false);
        m_UnlockHintPanel.active = false;
    }

    //主动技能说明
    public void InputStartISkillBtn()
    {
        m_ChoosePlane.SetSkillDesLabel(1);
    }

    //被动技能说明
    public void InputStartPSkillBtn()
    {
        m_ChoosePlane.SetSkillDesLabel(2);
    }

    //更新起始界面飞船护甲
    private void UpdateStartArmorProgressBar()
    {
        if (Globe.Game_Plane_Data_List.Count == 0)
        {
            return;
        }

        PlaneData data = Globe.Game_Plane_Data_List[Globe.list_currentIndex];
        Game game = GameObject.FindGameObjectWithTag("EventObj").GetComponent<Game>();

        float armorv = game.GetPlaneVData(Globe.list_currentIndex, GameEnum.PLANE_DATA_TYPE_ARMOR, data.m_ArmorLevel);
        float sliderValue = armorv / Globe.Game_Plane_Fixation_Data_List[Globe.list_currentIndex].m_MaxArmorV;
        
        m_StartArmorProgressBar.sliderValue = sliderValue;
        m_StartArmorVLabel.text = armorv.ToString();
    }

    //更新起始界面飞船速度
    private void UpdateStartSpeedProgressBar()
    {
        if (Globe.Game_Plane_Data_List.Count == 0)
        {
            return;
        }

        PlaneData data = Globe.Game_Plane_Data_List[Globe.list_currentIndex];
        Game game = GameObject.FindGameObjectWithTag("EventObj").GetComponent<Game>();

        // Same calculation as the armour bar, using the speed level and m_MaxSpeedV.
        float speedv = game.GetPlaneVData(Globe.list_currentIndex, GameEnum.PLANE_DATA_TYPE_SPEED, data.m_SpeedLevel);
        float sliderValue = speedv / Globe.Game_Plane_Fixation_Data_List[Globe.list_currentIndex].m_MaxSpeedV;

        m_StartSpeedProgressBar.sliderValue = sliderValue;
        m_StartSpeedVLabel.text = speedv.ToString();
    }
    #endregion

    #region 排行榜
    //排行榜
    public void InputRankBtn()
    {
        m_RankPanel.active = true;
        UpdateRank();

        // While paused, the rank and settings panels share space, so opening one hides the other;
        // InputSetSystemBtn mirrors this.
        if (Globe.Game_Sate == GameEnum.GAME_STATE_PLAY_PAUSE)
        {
            m_SetSystemPanel.active = false;
        }
    }
    #endregion

    #region 系统设置
    //设置
    public void InputSetSystemBtn()
    {
        SetChangeJoystickBtnSprite();
        m_SetSystemPanel.active = true;

        if (Globe.Game_Sate == GameEnum.GAME_STATE_PLAY_PAUSE)
        {
            m_RankPanel.active = false;
        }

        // During the first-run guide the guide is told about each step it waits for; this check
        // recurs in many handlers below.
        if (Globe.Game_Is_New_Player == 1)
        {
            transform.GetComponent<NoviceGuide>().InputSetBtn();
        }
    }

    //设置关闭
    public void InputCloseSetSystemBtn()
    {
        // Saves the local best score, name, chosen plane, control mode and volume together
        // whenever the settings panel closes.
        XMLScript.getInstance().SetRankData(Globe.Game_Local_Top_Score, Globe.Game_Local_Top_Score_Name, Globe.list_currentIndex, Globe.JoyStickState, Globe.Game_Aduio_Volume);//提交本地配置信息

        // m_ChooseControlLabel exists only on scenes that offer OpenChooseControl; closing
        // restores the audio label it hid.
        if (m_ChooseControlLabel != null)
        {
            m_ChooseControlLabel.active = false;
            m_AudioLabel.active = true;
        }

        m_SetSystemPanel.active = false;
    }

    //使用摇杆控制
    public void InputChangeJoystickBtn()
    {
        Globe.JoyStickState = 1;
        SetChangeJoystickBtnSprite();

        if (Globe.Game_Sate == GameEnum.GAME_STATE_PLAY_PAUSE)
        {
            SetBtnActivat(false);
        }
    }

    //使用按钮控制
    public void InputChangeBtnJoystickBtn()
    {
        Globe.JoyStickState = 0;
        SetChangeJoystickBtnSprite();

        if (Globe.Game_Sate == GameEnum.GAME_STATE_PLAY_PAUSE)
        {
            SetBtnActivat(true);
        }
    }

    //切换状态
    private void SetChangeJoystickBtnSprite()
    {
        if (m_ChangeJoyStickBtn == null)
        {
            return;
        }

        string joyStickNormalName = "yaogantubiao_gaoliang";
        string joyStickPressedName = "yaogantubiao";
        string btnControlNormalName = "anniutubiao_gaoliang";
        string btnControlPressedName = "anniutubiao";

        m_ChangeJoyStickBtn.normalSprite = Globe.JoyStickState == 0 ? joyStickPressedName : joyStickNormalName;
        m_ChangeBtnJoyStickBtn.normalSprite = Globe.JoyStickState == 0 ? btnControlNormalName : btnControlPressedName;
    }
    //游戏音量调整
    private void UpdateAudioSlider()
    {
        if (m_AudioSlider == null)
        {
            return;
        }

        Globe.Game_Aduio_Volume = m_AudioSlider.value;
        m_AudioSizeLabel.text = ((int)(Globe.Game_Aduio_Volume * 100.0f)).ToString() + "%";
        UpdateAudioVolume();

        // If both mode icons show their plain sprites at once, this reapplies the correct
        // highlight from Globe.JoyStickState.
        if (m_ChangeJoyStickBtn.normalSprite == "yaogantubiao" && m_ChangeBtnJoyStickBtn.normalSprite == "anniutubiao")
        {
            SetChangeJoystickBtnSprite();
        }
    }

    //初始化音量
    public void AdjustAudio(float _value)
    {
        if (m_AudioSlider == null)
        {
            return;
        }

        m_AudioSlider.value = _value;
    }

    //更新音量大小
    private void UpdateAudioVolume()
    {
        if (GameObject.FindGameObjectWithTag("GameBGAudio") == null)
        {
            return;
        }

        GameObject.FindGameObjectWithTag("GameBGAudio").GetComponent<AudioSource>().volume = Globe.Game_Aduio_Volume;
    }

    //切换至左侧飞船
    public void InputChoosePlaneLeftBtn()
    {
        // Index is kept within 0..4, matching the five plane entries named in GetISkillSpriteName.
        if (Globe.list_currentIndex > 0)
        {
            Globe.list_currentIndex--;
        }
    }

    //切换至右侧飞船
    public void InputChoosePlaneRightBtn()
    {
        if (Globe.list_currentIndex < 4)
        {
            Globe.list_currentIndex++;
        }
    }
    #endregion

    #region 商城

    /// <summary>
    /// When the store was opened from the revive panel, closing it restarts the revive countdown,
    /// shows the revive panel again and clears m_GoBuyDiamond so the next revive press checks
    /// diamonds again.
    /// </summary>
    public void InputCloseStoreBtn()
    {
        m_BuyDiamondPanel.active = false;

        if (Globe.Game_Sate == GameEnum.GAME_STATE_PLAY_RECOVER)//覆活界面
        {
            GameObject.FindGameObjectWithTag("EventObj").GetComponent<Game>().OpenRecoverCountDown();
            m_RecoverPanel.active = true;
            UpdateRecoverLabel();
            m_GoBuyDiamond = false;
        }
    }

    #region 钻石购买
    public void InputBuyBtn_A()//购买钻石
    {
        BuyDispose(0);
    }

    public void InputBuyBtn_B()//购买钻石
    {
        BuyDispose(1);
    }

    public void InputBuyBtn_C()//购买钻石
    {
        BuyDispose(2);
    }

    public void InputBuyBtn_D()//购买钻石
    {
        BuyDispose(3);
    }

    public void InputBuyBtn_E()//购买钻石
    {
        BuyDispose(4);
    }


    /// <summary>
    /// Listener registered in Start for the payment SDK; msg is turned into a dictionary and only
    /// its code decides the outcome.
    /// </summary>
    private void IAPExternalCall(string msg) //回调函数, 接收http请求返回的信息
    {
        Dictionary<string, string> dict = anysdk.AnySDKUtil.stringToDictionary(msg);
        int code = System.Convert.ToInt32(dict["code"]);
        string msgstr = dict["msg"];

        switch (code)
        {
            // On success the pack is added locally first, then the new usable balance is posted;
            // OnRequestBuyDiamondArrived shows the success panel once the request ends.
            case 0://支付成功

                //回调
                m_Game.LoadCanNotDoAny(true);
                Globe.Game_Diamond_Count_Show += m_BuyDiamondCount;
                Globe.Game_Diamond_Count += m_BuyDiamondCount;

                HTTPRequest request = new HTTPRequest(new Uri(Globe.Game_Server_Change_Data_Path), HTTPMethods.Post, OnRequestBuyDiamondArrived);
                request.AddField("MachineID", Globe.Game_Machine_ID);
                request.AddField("ChangeKey", "diamondamount");
                request.AddField("ChangeValue", (Globe.Game_Diamond_Count - Globe.Game_Crypt).ToString());
                request.Send();

                // The order ID for analytics is read from the first payment plugin returned by the
                // SDK.
                List<string> list = anysdk.AnySDKIAP.getInstance().getPluginId();
                string cpOrderId = anysdk.AnySDKIAP.getInstance().getOrderId(list[0]);

                DCVirtualCurrency.paymentSuccess(cpOrderId, Globe.Game_Machine_ID, m_BuyDiamondSum, "CNY", "支付宝");
                
                break;
            case 1://支付失败
                break;
            case 2://支付取消
                break;
            case 3://支付超时
                break;
            case 4://支付中
                break;
            // Code 7 resets the SDK's payment state and grants nothing.
            case 7://重复发货，触发的逻辑
                anysdk.AnySDKIAP.getInstance().resetPayState();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Maps the pack index to diamonds and price: 0 is 60 for 6, 1 is 220 for 20, 2 is 600 for 50,
    /// 3 is 2600 for 200, 4 is 15000 for 1000; any other index leaves both at 0.
    /// </summary>
    private void BuyDispose(int _type)//购买钻石处理
    {
        int diamondCount = 0;
        int diamondSum = 0;

        switch (_type)
        {
            case 0://购买60钻石
                diamondCount = 60;
                diamondSum = 6;//价格
                break;
            case 1://购买220钻石
                diamondCount = 220;
                diamondSum = 20;
                break;
            case 2://购买600钻石
                diamondCount = 600;
                diamondSum = 50;
                break;
            case 3://购买2600钻石
                diamondCount = 2600;
                diamondSum = 200;
                break;
            case 4://购买15000钻石
                diamondCount = 15000;
                diamondSum = 1000;
                break;
        }

        m_BuyDiamondCount = diamondCount;
        m_BuyDiamondSum = diamondSum;

        // The role name sent to the SDK is read from entry 1 of the XML rank data.
        string nameV = XMLScript.getInstance().m_RankDataDic[1].m_NameV;

        //调用anysdk接口进行支付
        Dictionary<string, string> _info = new Dictionary<string, string>();
        _info["Product_Price"] = "0.01";
        // Product ID is the diamond amount plus one, e.g. the 60-diamond pack sends "61".
        _info["Product_Id"] = (diamondCount + 1).ToString();
        _info["Product_Name"] = "Diamond";
        _info["Server_Id"] = "1";
        _info["Product_Count"] = "1";
        _info["Role_Id"] = "1";
        _info["Role_Name"] = nameV;
        _info["Role_Grade"] = "1";
        _info["Role_Balance"] = Globe.Game_Diamond_Count_Show.ToString();

        List<string> list = anysdk.AnySDKIAP.getInstance().getPluginId();

        // Payment is started only when the SDK reports exactly one plugin; otherwise nothing is
        // sent and no callback follows.
        if (list.Count == 1)
        {
            anysdk.AnySDKIAP.getInstance().payForProduct(_info, string.Empty);
        }
        else
        {
        }
    }

    private void OnRequestBuyDiamondArrived(HTTPRequest req, HTTPResponse resp)
    {
        m_Game.LoadCanNotDoAny(false);
        BuyState(true);
        UpdateDiamondCountShow();
    }

    //提交购买状态
    private void BuyState(bool _state)
    {
        if (_state)
        {
            m_StoreBuyStateHintLabel.text = "购买成功!";

            DCAccount.addTag("付费玩家", string.Empty);
        }
        else
        {
            m_StoreBuyStateHintLabel.text = "购买失败!";
        }

        m_DiamondBuyPanel.active = false;
        m_DiamondBuyCallBackPanel.active = true;
    }

    /// <summary>
    /// Either label may be absent on a given scene, so each is checked before the displayed count
    /// is written.
    /// </summary>
    public void UpdateDiamondCountShow()//更新钻石数量
    {
        if (m_DiamondCountLabel != null)
        {
            m_DiamondCountLabel.text = Globe.Game_Diamond_Count_Show.ToString();
        }

        if (m_RecoverDiamondLabel)
        {
            m_RecoverDiamondLabel.text = Globe.Game_Diamond_Count_Show.ToString();
        }
    }

    /// <summary>
    /// After a purchase inside the revive flow, confirming returns straight to the revive panel;
    /// elsewhere it goes back to the pack list.
    /// </summary>
    public void InputBuyDiamondCBSureBtn()
    {
        if (Globe.Game_Sate == GameEnum.GAME_STATE_PLAY_RECOVER)//复活界面
        {
            InputCloseStoreBtn();
        }
        else
        {
            m_DiamondBuyPanel.active = true;
            m_DiamondBuyCallBackPanel.active = false;
        }
    }
    #endregion
    #endregion

    #region 排行榜

    /// <summary>
    /// After game over, closing the rank panel brings back the play-again button.
    /// </summary>
    public void InputCloseRankBtn()
    {
        m_RankPanel.active = false;

        if (Globe.Game_Sate == GameEnum.GAME_STATE_PLAY_OVER)
        {
            m_Game.m_AgainBtn.active = true;
        }
    }

    public void UpdateRank()
    {
        m_RankScript.UpdateRank();
    }
    #endregion

    #region 兑换码
    /// <summary>
    /// Resets the exchange panel to its input state: cleared field, hint text, confirm button shown
    /// and success label hidden.
    /// </summary>
    public void InputExchangeCodeBtn()
    {
        m_ExchangeCodeHintLabel.text = "不区分大小写";
        m_ExchangeCodeInput.value = string.Empty;
        m_ExchangeCodeInput.gameObject.SetActive(true);
        m_ExchangeCodeSureBtn.gameObject.SetActive(true);
        m_ExchangeCodeHintLabel.gameObject.SetActive(true);
        m_ExchangeCodeSucceedLabel.gameObject.SetActive(false);
        m_ExchangeCodePanel.gameObject.SetActive(true);
    }

    /// <summary>
    /// Checks locally before contacting the server: the code must be non-empty, letters or digits
    /// only, and exactly 8 bytes in the system default encoding.
    /// </summary>
    public void InputSureExchangeBtn()
    {
        string str = m_ExchangeCodeInput.value;

        m_ExchangeCode = str;

        if (str.Equals(string.Empty))
        {
            m_ExchangeCodeHintLabel.text = "输入不能为空";
            return;
        }

        bool isInvaild = false;
        char[] chars = str.ToCharArray();
        
        // The loop does not stop at the first bad character; any one bad character marks the whole
        // code invalid.
        foreach (char c in chars)
        {
            if (!char.IsLetter(c) && !char.IsNumber(c))
            {
                isInvaild = true;
            }
        }

        if (isInvaild)
        {
            m_ExchangeCodeHintLabel.text = "非法字符!请重新输入";
            return;
        }

        // Byte length rather than character count is checked, so a character that encodes to more
        // than one byte counts more than once.
        byte[] codeBytes = System.Text.Encoding.Default.GetBytes(chars);

        if (codeBytes.Length != 8)
        {
            m_ExchangeCodeHintLabel.text = "兑换码格式错误!请重新输入";
            return;
        }

        m_Game.LoadCanNotDoAny(true);

        HTTPRequest request = new HTTPRequest(new Uri(Globe.Game_Server_Check_ExchangeCode_Path), HTTPMethods.Post, OnCheckExchangeCodeArrived);
        request.AddField("MachineID", Globe.Game_Machine_ID);
        request.AddField("ExchangeCode", str);
        request.Send();
    }

    /// <summary>
    /// Interprets the server reply text: a missing response is treated as "null"; "null", "0" and
    /// "-1" are error replies, and anything else must split on '&amp;' into energy, diamonds and
    /// batch.
    /// </summary>
    public void OnCheckExchangeCodeArrived(HTTPRequest req, HTTPResponse resp)
    {
        m_Game.LoadCanNotDoAny(false);

        string text = resp == null ? "null" : resp.DataAsText;

        if (text.Equals("null"))//兑换码不存在
        {
            m_ExchangeCodeHintLabel.text = "兑换码错误,请重新输入";
            return;
        }
        else if (text.Equals("0"))//兑换码参加过活动
        {
            m_ExchangeCodeHintLabel.text = "您已经参加过此活动";
            return;
        }
        else if (text.Equals("-1"))//兑换码已经使用过
        {
            m_ExchangeCodeHintLabel.text = "兑换码已被使用过";
            return;
        }

        // A reply such as "100&50&7" gives 100 energy and 50 diamonds for batch "7"; fewer than
        // three parts is reported as a wrong code.
        string[] strs = text.Split('&');
        if (strs.Length < 3)
        {
            m_ExchangeCodeHintLabel.text = "兑换码错误,请重新输入";
            return;
        }

        // int.Parse is used directly, so the first two parts must be plain integers for the grant
        // to be applied.
        Globe.Game_Energy_Count += int.Parse(strs[0]);
        Globe.Game_Energy_Count_Show += int.Parse(strs[0]);
        Globe.Game_Diamond_Count += int.Parse(strs[1]);
        Globe.Game_Diamond_Count_Show += int.Parse(strs[1]);

       

        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("item", "DiamondOrEnergy");
        dict.Add("exchangeCode", m_ExchangeCode);
        dict.Add("batch", strs[2]);
        dict.Add("count", "1");

        dict.Add("time", System.DateTime.Now.ToString());

        DCEvent.onEvent("cash_gift", dict);

        m_ExchangeCodeInput.gameObject.SetActive(false);
        m_ExchangeCodeSureBtn.gameObject.SetActive(false);
        m_ExchangeCodeHintLabel.gameObject.SetActive(false);
        m_ExchangeCodeSucceedLabel.gameObject.SetActive(true);

        // The success text names only the non-zero reward when the other part is exactly "0",
        // otherwise both.
        if (strs[0].Equals("0"))
        {
            m_ExchangeCodeSucceedLabel.text = "兑换成功!获得" + strs[1] + "钻石";
        }
        else if (strs[1].Equals("0"))
        {
            m_ExchangeCodeSucceedLabel.text = "兑换成功!获得" + strs[0] + "能量";
        }
        else
        {
            m_ExchangeCodeSucceedLabel.text = "兑换成功!获得" + strs[0] + "能量与" + strs[1] + "钻石";
        }

        UpdateEnergyCountLabel();
        UpdateDiamondCountShow();
    }

    public void InputCloseExchangeCodeBtn()
    {
        m_ExchangeCodePanel.gameObject.SetActive(false);
    }
    #endregion

    #region 飞船升级

    //升级处理
    public void InputUGArmorEBtn()
    {
        // The upgrade buttons ending in E pay with energy (button type 1) and those ending in D
        // pay with diamonds (type 2).
        UpgradePlane(GameEnum.PLANE_DATA_TYPE_ARMOR, 1);

        if (Globe.Game_Is_New_Player == 1)
        {
            transform.GetComponent<NoviceGuide>().InputUgArmorEBtn();
        }
    }

    public void InputUGSpeedEBtn()
    {
        UpgradePlane(GameEnum.PLANE_DATA_TYPE_SPEED, 1);
    }

    public void InputUGISkillEBtn()
    {
        UpgradePlane(GameEnum.PLANE_DATA_TYPE_ISKILL, 1);
    }

    public void InputUGPSkillEBtn()
    {
        UpgradePlane(GameEnum.PLANE_DATA_TYPE_PSKILL, 1);
    }

    public void InputUGArmorDBtn()
    {
        UpgradePlane(GameEnum.PLANE_DATA_TYPE_ARMOR, 2);

        if (Globe.Game_Is_New_Player == 1)
        {
            transform.GetComponent<NoviceGuide>().InputUgArmorDBtn();
        }
    }

    public void InputUGSpeedDBtn()
    {
        UpgradePlane(GameEnum.PLANE_DATA_TYPE_SPEED, 2);
    }

    public void InputUGISkillDBtn()
    {
        UpgradePlane(GameEnum.PLANE_DATA_TYPE_ISKILL, 2);
    }

    public void InputUGPSkillDBtn()
    {
        UpgradePlane(GameEnum.PLANE_DATA_TYPE_PSKILL, 2);
    }

    //升级飞船数据
    //_DataType：1护甲2速度3主动技能4被动技能_BtnType 1能量升级2钻石1 2
    private void UpgradePlane(int _DataType, int _BtnType)
    {
        PlaneData data = Globe.Game_Plane_Data_List[Globe.list_currentIndex];
        int level = -1;
        float maxValue = -1;

        switch (_DataType)
        {
            case GameEnum.PLANE_DATA_TYPE_ARMOR: level = data.m_ArmorLevel; maxValue = Globe.Game_Plane_Fixation_Data_List[Globe.list_currentIndex].m_MaxArmorV; break;
            case GameEnum.PLANE_DATA_TYPE_SPEED: level = data.m_SpeedLevel; maxValue = Globe.Game_Plane_Fixation_Data_List[Globe.list_currentIndex].m_MaxSpeedV; break;
            case GameEnum.PLANE_DATA_TYPE_ISKILL: level = data.m_ISkillLevel; maxValue = Globe.Game_Plane_Fixation_Data_List[Globe.list_currentIndex].m_MaxISkillEffect; break;
            case GameEnum.PLANE_DATA_TYPE_PSKILL: level = data.m_PSkillLevel; maxValue = Globe.Game_Plane_Fixation_Data_List[Globe.list_currentIndex].m_MaxPSkillEffect; break;
        }

        int needValue = -1;
        float value = -1;

        // Current stat value at this level, compared below with the plane's fixed maximum to stop
        // further upgrades.
        value = m_Game.GetPlaneVData(Globe.list_currentIndex, _DataType, level);
        
        if (_BtnType == 1)//能量升级
        {
            // Cost depends on plane, stat and current level; Game supplies separate energy and
            // diamond cost tables.
            needValue = m_Game.GetPlaneUGNE(Globe.list_currentIndex, _DataType, level);//获得需要能量数量
        }
        else//钻石升级
        {
            needValue = m_Game.GetPlaneUGND(Globe.list_currentIndex, _DataType, level);
        }

        int ownValue = _BtnType == 1 ? (Globe.Game_Energy_Count - Globe.Game_Crypt) : (Globe.Game_Diamond_Count - Globe.Game_Crypt);//获得拥有的货币数量

        // The currency check comes before the maximum check, so a plane already at maximum with
        // too little currency shows the shortage message; "---" marks the maximum case.
        if (ownValue < needValue)//存储不足
        {
            m_UpgradePlane.SetUGHintErrorLabel(_DataType, _BtnType, string.Empty);//显示体力不足提示
            return;
        }

        if (value >= maxValue)//已经升到最高级
        {
            m_UpgradePlane.SetUGHintErrorLabel(_DataType, _BtnType, "---");
            return;
        }

        // Enabling save and reset also sets m_UgIsBackCancel, so leaving the scene without saving
        // undoes this session.
        SetUGSaveAndResetBtnState(true);//激活升级保存和重置按钮

        if (_BtnType == 1)//能量升级提交
        {
            // m_UGChangeValue layout: 0 energy spent, 1 diamonds spent, 2 to 5 armour, speed,
            // active and passive skill levels gained; InputUGResetBtn reverses exactly these
            // entries.
            m_UpgradePlane.m_UGChangeValue[0] += needValue;
            Globe.Game_Energy_Count -= needValue;
            Globe.Game_Energy_Count_Show -= needValue;

            // Spending is also totalled separately for analytics, reported and cleared after a
            // successful save or cleared on reset.
            Globe.Game_Energy_Count_Dataeye_Lost += needValue;
        }
        else//钻石升级提交
        {
            m_UpgradePlane.m_UGChangeValue[1] += needValue;
            Globe.Game_Diamond_Count -= needValue;
            Globe.Game_Diamond_Count_Show -= needValue;

            Globe.Game_Diamond_Count_Dataeye_Lost += needValue;
        }

        switch (_DataType)
        {
            case GameEnum.PLANE_DATA_TYPE_ARMOR: m_UpgradePlane.m_UGChangeValue[2]++; data.m_ArmorLevel++; break;
            case GameEnum.PLANE_DATA_TYPE_SPEED: m_UpgradePlane.m_UGChangeValue[3]++; data.m_SpeedLevel++; break;
            case GameEnum.PLANE_DATA_TYPE_ISKILL: m_UpgradePlane.m_UGChangeValue[4]++; data.m_ISkillLevel++; break;
            case GameEnum.PLANE_DATA_TYPE_PSKILL: m_UpgradePlane.m_UGChangeValue[5]++; data.m_PSkillLevel++; break;
        }

        m_UpgradePlane.UpdateShowData();//更新显示数据

        UpdateDiamondCountShow();
        UpdateEnergyCountLabel();
    }

    /// <summary>
    /// Disabling never clears m_UgIsBackCancel; only the save and reset handlers set it back to
    /// false.
    /// </summary>
    public void SetUGSaveAndResetBtnState(bool _state)
    {
        m_UGSaveBtn.isEnabled = _state;
        m_UGResetBtn.isEnabled = _state;

        if (_state)
        {
            m_UgIsBackCancel = _state;
        }
    }

    /// <summary>
    /// The flag is cleared after the save request is sent, so going back afterwards no longer
    /// undoes the saved levels.
    /// </summary>
    public void InputUGSaveConfirmBtn()
    {
        UgSaveDispose();

        if (Globe.Game_Is_New_Player == 1)
        {
            transform.GetComponent<NoviceGuide>().InputConfirmUgBtn();
        }

        m_UgIsBackCancel = false;
    }

    public void InputUGSaveCancelBtn()
    {
        m_UgHintLabel.text = "确定保存升级？";//提示文字
        m_UgHintPanel.active = false;
    }

    public void InputUGSaveBtn()//玩家点击升级保存按钮
    {
        m_UgHintLabel.text = "确定保存升级？";//提示文字
        m_UgHintPanel.active = true;

        if (Globe.Game_Is_New_Player == 1)
        {
            transform.GetComponent<NoviceGuide>().InputSaveBtn();
        }
    }

    /// <summary>
    /// Sends the whole upgrade state of the current plane in one request: usable energy and
    /// diamonds followed by the four levels, e.g. plane 2 sends keys
    /// "energyamount*diamondamount*ship2armor*ship2speed*ship2skill1*ship2skill2".
    /// </summary>
    private void UgSaveDispose()
    {
        int shipCount = Globe.list_currentIndex + 1;
        PlaneData data = Globe.Game_Plane_Data_List[Globe.list_currentIndex];
        string key = string.Empty;
        string value = string.Empty;

        m_Game.LoadCanNotDoAny(true);

        string urlKey = "energyamount*diamondamount*ship" + shipCount + "armor*ship" + shipCount + "speed*ship" + shipCount + "skill1*ship" + shipCount + "skill2";
        string urlValue = (Globe.Game_Energy_Count - Globe.Game_Crypt) + "*" + (Globe.Game_Diamond_Count - Globe.Game_Crypt) + "*" + data.m_ArmorLevel + "*" + data.m_SpeedLevel + "*" + data.m_ISkillLevel + "*" + data.m_PSkillLevel;

        HTTPRequest request = new HTTPRequest(new Uri(Globe.Game_Server_Change_Data_Path), HTTPMethods.Post, OnRequestUGArrived);
        request.AddField("MachineID", Globe.Game_Machine_ID);
        request.AddField("ChangeKey", urlKey);
        request.AddField("ChangeValue", urlValue);
        request.Send();
    }

    /// <summary>
    /// After the request the session record is zeroed, so a later reset cannot return currency
    /// already saved; pending analytics totals are reported with the current balances.
    /// </summary>
    private void OnRequestUGArrived(HTTPRequest req, HTTPResponse resp)
    {
        SetUGSaveAndResetBtnState(false);

        UpdateDiamondCountShow();
        UpdateEnergyCountLabel();

        for (int i = 0; i < 6; i++)
        {
            m_UpgradePlane.m_UGChangeValue[i] = 0;
        }

        m_UgHintLabel.text = "升级成功！";
        m_UgSuccessCallBackPanel.active = true;
        m_UgNHintPanel.active = false;

        if (Globe.Game_Energy_Count_Dataeye_Lost != 0)
        {
            DCCoin.lost("能量升级飞船", "能量", Globe.Game_Energy_Count_Dataeye_Lost, Globe.Game_Energy_Count - Globe.Game_Crypt);
            Globe.Game_Energy_Count_Dataeye_Lost = 0;
        }

        if (Globe.Game_Diamond_Count_Dataeye_Lost != 0)
        {
            DCCoin.lost("钻石升级飞船", "钻石", Globe.Game_Diamond_Count_Dataeye_Lost, Globe.Game_Diamond_Count - Globe.Game_Crypt);
            Globe.Game_Diamond_Count_Dataeye_Lost = 0;
        }
        
        m_Game.LoadCanNotDoAny(false);
    }

    public void InputUgSuccessSureBtn()
    {
        m_UgSuccessCallBackPanel.active = false;
        m_UgNHintPanel.active = true;
        m_UgHintPanel.active = false;

        m_UpgradePlane.UpdateShowData();

        if (Globe.Game_Is_New_Player == 1)
        {
            transform.GetComponent<NoviceGuide>().InputConfirmUgSureBtn();
        }
    }

    private void OnChangeDataArrived(HTTPRequest req, HTTPResponse resp)
    {
        m_Game.LoadCanNotDoAny(false);
    }

    //恢复保存前
    public void InputUGResetBtn()
    {
        // Returns at once on scenes without the upgrade component, since the refund amounts live
        // there.
        if (m_UpgradePlane == null)
        {
            return;
        }

        m_UgIsBackCancel = false;
        
        PlaneData data = Globe.Game_Plane_Data_List[Globe.list_currentIndex];

        Globe.Game_Energy_Count_Dataeye_Lost = 0;
        Globe.Game_Diamond_Count_Dataeye_Lost = 0;

        Globe.Game_Energy_Count += m_UpgradePlane.m_UGChangeValue[0];
        Globe.Game_Energy_Count_Show += m_UpgradePlane.m_UGChangeValue[0];

        Globe.Game_Diamond_Count += m_UpgradePlane.m_UGChangeValue[1];
        Globe.Game_Diamond_Count_Show += m_UpgradePlane.m_UGChangeValue[1];

        data.m_ArmorLevel -= m_UpgradePlane.m_UGChangeValue[2];
        data.m_SpeedLevel -= m_UpgradePlane.m_UGChangeValue[3];
        data.m_ISkillLevel -= m_UpgradePlane.m_UGChangeValue[4];
        data.m_PSkillLevel -= m_UpgradePlane.m_UGChangeValue[5];

        for (int i = 0; i < 6; i++)
        {
            m_UpgradePlane.m_UGChangeValue[i] = 0;
        }

        m_UpgradePlane.UpdateShowData();

        UpdateDiamondCountShow();
        UpdateEnergyCountLabel();

        // Save and reset are disabled 0.1 s later through a one-shot invoke rather than right
        // away.
        InvokeRepeating("SetResetBtnState", 0.1f, 1.0f);
    }

    private void SetResetBtnState()
    {
        SetUGSaveAndResetBtnState(false);
        CancelInvoke("SetResetBtnState");
    }
    #endregion

    #region 游戏帮助
    //点击提示按钮
    public void InputHelpBtn()
    {
        m_HelpPanel.active = true;
        InputPauseBtn();

        HelpJoystickBtnState(false);
    }

    public void InputCloseHelpBtn()
    {
        m_HelpPanel.active = false;
        HelpJoystickBtnState(true);

        // For a new player, closing help also resumes play and ends the first-run guide.
        if (Globe.Game_Is_New_Player == 1)
        {
            InputContinueBtn();
            Globe.Game_Is_New_Player = 0;
        }
    }

    /// <summary>
    /// Enables or disables whichever control set the current mode uses; when disabling, the help
    /// picture for that same mode is shown.
    /// </summary>
    private void HelpJoystickBtnState(bool _state)
    {
        if (Globe.JoyStickState == 0)
        {
            GameObject.FindGameObjectWithTag("LeftMoveButton").GetComponent<EasyButton>().enable = _state;
            GameObject.FindGameObjectWithTag("RightMoveButton").GetComponent<EasyButton>().enable = _state;
            GameObject.FindGameObjectWithTag("FluctuationMoveButton").GetComponent<EasyButton>().enable = _state;
        }
        else
        {
            GameObject.FindGameObjectWithTag("JoyStick").GetComponent<EasyJoystick>().enable = _state;
        }

        if (!_state)
        {
            m_HelpBtnSprite.active = Globe.JoyStickState == 0 ? true : false;
            m_HelpJoyStickSprite.active = Globe.JoyStickState == 0 ? false : true;
        }
    }
    #endregion

    #region 暂停游戏
    public void InputPauseBtn()
    {
        SetGameState(true);

        if (Globe.Game_Is_New_Player == 1)
        {
            transform.GetComponent<NoviceGuide>().InputPauseBtn();
        }
    }

    public void InputContinueBtn()
    {
        SetGameState(false);
        if (Globe.Game_Is_New_Player == 1)
        {
            transform.GetComponent<NoviceGuide>().InputContinueBtn();
        }
    }

    /// <summary>
    /// Pausing shows the pause panel and hides the pause button; resuming also hides the rank and
    /// settings panels that may have been opened while paused.
    /// </summary>
    private void SetGameState(bool _pause)
    {    
        m_PausePanel.active = _pause;
        m_PauseBtn.active = !_pause;

        if (_pause)
        {
            m_Game.GamePause();
        }
        else
        {
            m_Game.GameStart();

            m_RankPanel.active = _pause;
            m_SetSystemPanel.active = _pause;
        }
    }
    #endregion

    #region 中间面板按钮
    //4：更新飞船界面 0：玩家死亡界面 -1 首页-1 立即充值
    
    public void InputGBHomeBtn()//返回按钮
    {      
        if (Globe.Game_Sate == GameEnum.GAME_STATE_UPGRADE)//升级界面
        {  
            if (m_UgIsBackCancel)
            {
                InputUGResetBtn();
            }

            //提交本地配置信息
            XMLScript.getInstance().SetRankData(Globe.Game_Local_Top_Score, Globe.Game_Local_Top_Score_Name, Globe.list_currentIndex, Globe.JoyStickState, Globe.Game_Aduio_Volume);

            // The first reset only schedules the disable of the save button, so it is still
            // enabled here and reset runs again; with the record already zeroed the second pass
            // changes no amounts.
            if (m_UGSaveBtn.isEnabled)
            {
                InputUGResetBtn();
            }

            // Keeps the menu music alive into the start scene, unlike the game-over path which
            // destroys it.
            DontDestroyOnLoad(GameObject.FindGameObjectWithTag("GameBGAudio"));

            m_ChangeSceneName = "StartScene";
            InvokeRepeating("ChangeScene", 0.2f, 1.0f);

            Globe.Game_Sate = GameEnum.GAME_STATE_START;

            if (Globe.Game_Is_New_Player == 1)
            {
                transform.GetComponent<NoviceGuide>().InputGoBackBtn();
            }
        }
        else if (Globe.Game_Sate == GameEnum.GAME_STATE_PLAY_OVER || Globe.Game_Sate == GameEnum.GAME_STATE_PLAY_PAUSE)//最高分记录 | 游戏结束
        {
            InputAgainBtn();

            Destroy(GameObject.FindGameObjectWithTag("GameBGAudio"));

        }
    }

    /// <summary>
    /// Ends a run: posts the usable energy balance, and the scene change waits for
    /// OnChangeEnergyAmountArrived.
    /// </summary>
    public void InputAgainBtn()
    {
        
     
        m_Game.LoadCanNotDoAny(true);
        
        HTTPRequest request = new HTTPRequest(new Uri(Globe.Game_Server_Change_Data_Path), HTTPMethods.Post, OnChangeEnergyAmountArrived);
        request.AddField("MachineID", Globe.Game_Machine_ID);
        request.AddField("ChangeKey", "energyamount");
        request.AddField("ChangeValue", (Globe.Game_Energy_Count - Globe.Game_Crypt).ToString());
        request.Send();


        DateTime t2 = System.DateTime.Now;

        float time = (float)(t2 - Globe.Game_Start_Time).TotalSeconds;
        // A score is kept only if it is no more than one point per Game_Scoring_Speed seconds of
        // elapsed play, e.g. 60 s at 0.5 s per point allows up to 120.
        if (Globe.Game_Score - Globe.Game_Crypt <= time / Globe.Game_Scoring_Speed) XMLScript.getInstance().SetRankData(Globe.Game_Score - Globe.Game_Crypt, Globe.Game_Local_Top_Score_Name, Globe.list_currentIndex, Globe.JoyStickState, Globe.Game_Aduio_Volume);//数据正常，分数有效，记录分数
    }
    /// <summary>
    /// Reports energy gained during the run to analytics once, then switches to the start scene
    /// after the usual 0.2 s delay.
    /// </summary>
    private void OnChangeEnergyAmountArrived(HTTPRequest req, HTTPResponse resp)
    {
        if (Globe.Game_Energy_Count_Dataeye_Gain != 0)
        {
            DCCoin.gain("游戏获得能量", "能量", Globe.Game_Energy_Count_Dataeye_Gain, Globe.Game_Energy_Count - Globe.Game_Crypt);
            Globe.Game_Energy_Count_Dataeye_Gain = 0;
        }

        Globe.Game_Sate = GameEnum.GAME_STATE_START;

        m_ChangeSceneName = "StartScene";

        InvokeRepeating("ChangeScene", 0.2f, 1.0f);
        m_Game.LoadCanNotDoAny(false);
    }

    #endregion

    #region 更新护甲显示
    /// <summary>
    /// Bar shows current armour over the full armour of the plane's level, e.g. 45 of 90 gives 0.5;
    /// a negative armour value is shown as "0".
    /// </summary>
    public void UpdateArmorSlider()
    {
        if (Globe.Game_Plane_Data_List.Count != 0)
        {
            float fullArmorV = GameObject.FindGameObjectWithTag("EventObj").GetComponent<Game>().GetPlaneVData(Globe.list_currentIndex, GameEnum.PLANE_DATA_TYPE_ARMOR, Globe.Game_Plane_Data_List[Globe.list_currentIndex].m_ArmorLevel);            
            m_ArmorSlider.value = Globe.Game_Plane_Own_Armor / fullArmorV;
            if (Globe.Game_Plane_Own_Armor >= 0) m_ArmorSliderLabel.text = Globe.Game_Plane_Own_Armor.ToString();
            else m_ArmorSliderLabel.text = "0";
        }
    }
    #endregion

    #region 显示能量数量文本
    public void UpdateEnergyCountLabel()
    {
        if (m_EnergyCountLabel != null)
        {
            m_EnergyCountLabel.text = Globe.Game_Energy_Count_Show.ToString();
        }
    }

    #endregion



    #region 技能按键
    //主动技能数量
    public void UpdateSkillCountLabel()
    {
        string skillName = Globe.Game_Plane_Fixation_Data_List[Globe.list_currentIndex].m_InitiativeSkillName;
        m_SkillLabel.text = skillName + "：" + Globe.Game_Skill_Count_Show.ToString();

        if (Globe.Game_Skill_Count <= Globe.Game_Crypt)
        {
            if (Globe.JoyStickState == 0)
            {
                GameObject.FindGameObjectWithTag("SkillButton").GetComponent<UIButton>().isEnabled = false;
            }
            else
            {
                GameObject.FindGameObjectWithTag("SkillButtonJ").GetComponent<UIButton>().isEnabled = false;
            }
        }
    }

    /// <summary>
    /// Drains the cooldown bar by deltaTime / skillCD each frame, so a 5 s cooldown empties a full
    /// bar in about 5 s; it stays still while paused or while the bar is hidden.
    /// </summary>
    public void UpdateSkillCDEffect()//技能CD表现+技能按钮状态
    {
        if (m_SkillCDprogressBar == null) return;

        if (Globe.Game_Sate == GameEnum.GAME_STATE_PLAY_PAUSE) return;

        if (!m_SkillCDprogressBar.gameObject.activeSelf) return;

        float skillCD = GameObject.FindGameObjectWithTag("EventObj").GetComponent<Game>().GetPlaneVData(Globe.list_currentIndex, GameEnum.PLANE_DATA_TYPE_ISKILL, Globe.Game_Plane_Data_List[Globe.list_currentIndex].m_ISkillLevel);    
        m_SkillCDprogressBar.sliderValue -= (1.0f / skillCD) * Time.deltaTime;
        // On reaching zero the bar hides; outside the revive state the plane is told the skill is
        // usable again.
        if (m_SkillCDprogressBar.sliderValue == 0)
        {
            m_SkillCDprogressBar.active = false;
            if (Globe.Game_Sate != GameEnum.GAME_STATE_PLAY_RECOVER)
            {
                m_PlaneControl.InvokeSkillCallBack();
            }
        }
    }
    /// <summary>
    /// Does nothing while a skill is already being released; otherwise spends one use, disables the
    /// current mode's skill button, restarts the cooldown bar at full and releases the skill.
    /// </summary>
    public void InputSkillBtn()//技能按钮
    {
        if (!m_PlaneControl.m_ReleaseSkill)
        {
            if (Globe.Game_Skill_Count > Globe.Game_Crypt)
            {
                Globe.Game_Skill_Count--;
                Globe.Game_Skill_Count_Show--;

                UpdateSkillCountLabel();

                if (Globe.JoyStickState == 0)
                {
                    GameObject.FindGameObjectWithTag("SkillButton").GetComponent<UIButton>().isEnabled = false;
                }
                else
                {
                    GameObject.FindGameObjectWithTag("SkillButtonJ").GetComponent<UIButton>().isEnabled = false;
                }

                m_SkillCDprogressBar.sliderValue = 1;
                m_SkillCDprogressBar.active = true;
            }
            else return;

            m_PlaneControl.ReleaseSkill();
        }
    }
    /// <summary>
    /// Joystick-mode skill button shares the same handler as button mode.
    /// </summary>
    public void InputSkillBtnJ()//技能按钮
    {     
        InputSkillBtn();    
    }
    #endregion

    #region 复活相关
    /// <summary>
    /// Stops the revive countdown first. With too few diamonds the first press only sets
    /// m_GoBuyDiamond and changes the hint; the next press hides the revive panel and opens the
    /// diamond store.
    /// </summary>
    public void InputRecoverYesBtn()//复活按钮
    {      
        GameObject.FindGameObjectWithTag("EventObj").GetComponent<Game>().CancelRecoverCountDown();

        if (m_GoBuyDiamond)
        {
            m_RecoverPanel.active = false;

            m_BuyDiamondPanel.active = true;
            m_DiamondBuyPanel.active = true;
            m_DiamondBuyCallBackPanel.active = false;
        }
        else
        {
            int recoverNeedCount = RecoverNeedDiamondCount();//判断钻石是否足够

            if (Globe.Game_Diamond_Count - Globe.Game_Crypt < recoverNeedCount)//钻石不足
            {
                m_GoBuyDiamond = true;

                m_RecoverHintLabel.text = "钻石数量不足 是否前往充值？";
            }
            else//钻石足够
            {
                m_GoBuyDiamond = false;

                // Diamonds are taken and the plane revived immediately; the request callback only
                // refreshes the revive labels.
                Globe.Game_Diamond_Count -= recoverNeedCount;
                Globe.Game_Diamond_Count_Show -= recoverNeedCount;

                string key = "diamondamount";
                string value = (Globe.Game_Diamond_Count - Globe.Game_Crypt).ToString();

                HTTPRequest request = new HTTPRequest(new Uri(Globe.Game_Server_Change_Data_Path), HTTPMethods.Post, OnRequestArrived);
                request.AddField("MachineID", Globe.Game_Machine_ID);
                request.AddField("ChangeKey", key);
                request.AddField("ChangeValue", value);
                request.Send();

                m_PlaneControl.PlaneRecover();
            }
        }
    }

    public void OnRequestArrived(HTTPRequest req, HTTPResponse resp)
    {
        UpdateRecoverLabel();
    }

    /// <summary>
    /// Declining stops the countdown, closes the revive and store panels and ends the game.
    /// </summary>
    public void InputRecoverNoBtn()//放弃复活按钮
    {
        GameObject.FindGameObjectWithTag("EventObj").GetComponent<Game>().CancelRecoverCountDown();

        m_RecoverPanel.active = false;
        m_BuyDiamondPanel.active = false;
         
        GameObject.FindGameObjectWithTag("EventObj").GetComponent<Game>().GameOver();
    }

    public void UpdateRecoverLabel()
    {
        if (m_RecoverCountLabel != null)
        {
            m_RecoverCountLabel.text = " (剩余复活次数：" + Globe.Game_Recover_Count + ") ";
        }

        if (m_RecoverHintLabel != null)
        {
            m_RecoverHintLabel.text = "是否消耗" + RecoverNeedDiamondCount() + "颗钻石复活？";
        }

        UpdateDiamondCountShow();
    }

    /// <summary>
    /// Price falls as the remaining count falls: 3 left costs 10, 2 costs 20, 1 costs 30, and any
    /// other count returns 0.
    /// </summary>
    private int RecoverNeedDiamondCount()//返回复活所需钻石
    {
        int diamondCount = 0;

        switch(Globe.Game_Recover_Count)
        {
            case 1: diamondCount = 30; break;
            case 2: diamondCount = 20; break;
            case 3: diamondCount = 10; break;
        }

        return diamondCount;
    }
    #endregion

    #region 最高分记录
    /// <summary>
    /// The name must contain only letters or digits and is stored globally before the empty check,
    /// so an empty name still overwrites the saved one.
    /// </summary>
    public void InputSubmitScore()
    {
        //输入最高分记录
        string name = m_SubmitScoreInput.value;
        char[] chars = name.ToCharArray();
        bool isInvaild = false;

        foreach (char c in chars)
        {
            if (!char.IsLetter(c) && !char.IsNumber(c))
            {
                isInvaild = true;
            }
        }

        if (isInvaild)
        {
            m_SubmitScoreHintLabel.text = "非法字符!请重新输入.";
            return;
        }
        Globe.Game_Local_Top_Score_Name = name;

        if (name == string.Empty)//输入为空
        {
            m_SubmitScoreHintLabel.text = "输入不能为空！";
        }
        else//输入正常
        {
            DateTime t2 = System.DateTime.Now;
            float time = (float)(t2 - Globe.Game_Start_Time).TotalSeconds;

            // Same elapsed-time limit as InputAgainBtn; a score beyond it is not sent, and the
            // rank is refreshed with the failure path.
            if (Globe.Game_Score - Globe.Game_Crypt <= time / Globe.Game_Scoring_Speed)//数据正常，分数有效
            {
                m_Game.LoadCanNotDoAny(true);

                string key = "highscore*username*usertype";
                // The plane type is sent 1-based after the score and name, e.g. "350*abc*2" for
                // list index 1.
                string value = (Globe.Game_Score - Globe.Game_Crypt) + "*" + name + "*" + (Globe.list_currentIndex + 1);

                HTTPRequest request = new HTTPRequest(new Uri(Globe.Game_Server_Change_Data_Path), HTTPMethods.Post, OnSubmitScoreArrived);
                request.AddField("MachineID", Globe.Game_Machine_ID);
                request.AddField("ChangeKey", key);
                request.AddField("ChangeValue", value);
                request.Send();
            }
            else//记录数据异常
            {
                UpdateRank();
                SubmitScoreCallBack(false);
            }
        }
    }

    /// <summary>
    /// A missing response or the text "-1" counts as failure; any other reply counts as success.
    /// </summary>
    public void OnSubmitScoreArrived(HTTPRequest req, HTTPResponse resp)
    {
        string str = resp == null ? "-1" : resp.DataAsText;

        bool state = str == "-1" ? false : true;

        m_Game.LoadCanNotDoAny(false);
        UpdateRank();
        SubmitScoreCallBack(state);
    }

    public void InputCancelSubmitScore()
    {
        m_Game.m_AgainBtn.active = true;
        m_Game.m_RecordBreakPanel.active = false;
    }

    public void SetSubmitScoreNameLabel()
    {
        if (Globe.Game_Local_Top_Score_Name != string.Empty)
        {
            m_SubmitScoreInput.value = Globe.Game_Local_Top_Score_Name;
        }
    }

    /// <summary>
    /// On success both buttons are disabled so the score cannot be submitted twice; in either case
    /// SubmitSuccess runs once later, after 1 s on success or 2 s on failure so the error text
    /// stays readable.
    /// </summary>
    private void SubmitScoreCallBack(bool _state)
    {
        m_SubmitScoreBtn.isEnabled = !_state;
        m_CancelSubmitScoreBtn.isEnabled = !_state;

        if (_state)
        {
            InvokeRepeating("SubmitSuccess", 1.0f, 1.0f);
        }
        else
        {
            m_SubmitScoreHintLabel.text = "数据异常,无法记录本次得分....";
            InvokeRepeating("SubmitSuccess", 2.0f, 1.0f);
        }

    }

    /// <summary>
    /// Swaps the record panel for the rank panel, hides the play-again button and cancels itself so
    /// it runs only once.
    /// </summary>
    private void SubmitSuccess()
    {
        UpdateRank();

        m_RankPanel.active = true;
        m_Game.m_AgainBtn.active = false;
        m_Game.m_RecordBreakPanel.active = false;

        CancelInvoke("SubmitSuccess");
    }
    #endregion

    //库洛斯星战斗页面
    #region 显示计划属性

    private void InitPlayScenePanel()
    {
        // Only plane D (list index + 1 equal to GameEnum.PLANE_D) shows the cloak panel, and it
        // starts in the visible phase.
        bool state = Globe.list_currentIndex + 1 == GameEnum.PLANE_D ? true : false;

        m_PlaneDSkillPanel.active = state;
        if (state) PlaneDCloakState(false);
    }
    /// <summary>
    /// Starts one of two countdowns ticking every 0.01 s: false counts the fixed visible time
    /// before cloaking, true counts the cloak time from the passive skill level before becoming
    /// visible again.
    /// </summary>
    public void PlaneDCloakState(bool state)
    {
        if (!state)//显示状态
        {
            m_PlaneDSkillCD = Globe.Game_Plane_D_Cloak_Time;
            m_PlaneDSkillDesLabel.text = "稳定：";
            m_PlaneDSkillDesLabel.color = new Color(1.0f, 1.0f, 1.0f);
            m_PlaneDSkillCDLabel.color = new Color(1.0f, 1.0f, 1.0f);
            InvokeRepeating("PlaneDCloak", 0, 0.01f);
        }
        else//隐形状态
        {
            m_PlaneDSkillCD = m_Game.GetPlaneVData(Globe.list_currentIndex, GameEnum.PLANE_DATA_TYPE_PSKILL, Globe.Game_Plane_Data_List[Globe.list_currentIndex].m_PSkillLevel);
            m_PlaneDSkillDesLabel.text = "隐形：";
            m_PlaneDSkillDesLabel.color = new Color(1.0f, 0.79f, 0.32f);
            m_PlaneDSkillCDLabel.color = new Color(1.0f, 0.79f, 0.32f);
            InvokeRepeating("RegainPlaneDCloak", 0, 0.01f);
        }
    }
    /// <summary>
    /// Returns without counting while not in the play state, so the countdown freezes during pause
    /// or revive; once it drops below zero the plane cloaks and this invoke stops.
    /// </summary>
    private void PlaneDCloak()
    {
        if (Globe.Game_Sate != GameEnum.GAME_STATE_PLAY_START) return;

        if (m_PlaneDSkillCD < 0)
        {
            m_PlaneControl.PlaneCloakState(true);
            CancelInvoke("PlaneDCloak");
            return;
        }

        // Bar shows the fraction left, e.g. 1.5 s of a 3 s wait gives 0.5; the label shows two
        // decimals.
        m_PlaneDSkillProgressBar.value = m_PlaneDSkillCD / Globe.Game_Plane_D_Cloak_Time;
        m_PlaneDSkillCDLabel.text = m_PlaneDSkillCD.ToString("F2");
        m_PlaneDSkillCD -= 0.01f;
    }
    /// <summary>
    /// Mirror of PlaneDCloak for the cloaked phase; the bar divides by the cloak time read again
    /// from Game on every tick.
    /// </summary>
    private void RegainPlaneDCloak()
    {
        if (Globe.Game_Sate != GameEnum.GAME_STATE_PLAY_START) return;

        if (m_PlaneDSkillCD < 0)
        {
            m_PlaneControl.PlaneCloakState(false);
            CancelInvoke("RegainPlaneDCloak");
            return;
        }

        m_PlaneDSkillProgressBar.value = m_PlaneDSkillCD / m_Game.GetPlaneVData(Globe.list_currentIndex, GameEnum.PLANE_DATA_TYPE_PSKILL, Globe.Game_Plane_Data_List[Globe.list_currentIndex].m_PSkillLevel);
        m_PlaneDSkillCDLabel.text = m_PlaneDSkillCD.ToString("F2");
        m_PlaneDSkillCD -= 0.01f;
    }

    /// <summary>
    /// Maps the current plane number to its active-skill sprite; an unmatched number gives an empty
    /// name.
    /// </summary>
    private string GetISkillSpriteName()
    {
        string str = string.Empty;

        switch (Globe.list_currentIndex + 1)
        {
            case GameEnum.PLANE_A: str = "hudun"; break;
            case GameEnum.PLANE_B: str = "liangzipao"; break;
            case GameEnum.PLANE_C: str = "shunyi"; break;
            case GameEnum.PLANE_D: str = "shikongniuqu"; break;
            case GameEnum.PLANE_E: str = "heidong"; break;
        }

        return str;
    }
    #endregion


    /// <summary>
    /// Opens settings with the control-mode label in place of the audio label;
    /// InputCloseSetSystemBtn swaps them back.
    /// </summary>
    public void OpenChooseControl()
    {
        m_ChooseControlLabel.active = true;
        m_AudioLabel.active = false;

        m_SetSystemPanel.active = true;
    }

    public void OpenNoviceGuide()
    {
        m_NoviceGuidePanel.SetActive(true);
    }

    #region 分享微博
    public void InputShareBtn()//分享微博
    {
        
        Dictionary<string, string> shareParams = new Dictionary<string, string>();
        shareParams["title"] = "迷失太空";
        shareParams["titleUrl"] = "http://ng.d.cn/mishitaikong/";
        shareParams["site"] = "迷失太空";
        shareParams["siteUrl"] = "http://ng.d.cn/mishitaikong/";
        shareParams["imagePath"] = Application.persistentDataPath + "/ICON/icon.png";
        shareParams["imageUrl"] = "http://img.d.cn/netgame/hdlogo/4928_1442304253706_32IGPskr.jpg";
        shareParams["url"] = "http://ng.d.cn/mishitaikong/";
        shareParams["text"] = "我在“迷失太空”中取得了" + (Globe.Game_Score - Globe.Game_Crypt).ToString() + "的高分，来和我一决高下吧！";
        shareParams["comment"] = "无";
        
        anysdk.AnySDKShare.getInstance().share(shareParams);
    }

    /// <summary>
    /// Listener registered in Start on the play scene; codes 1 to 3 all show the failure panel and
    /// other codes are ignored.
    /// </summary>
    void ShareExternalCall(string msg) //回调函数, 接收http请求返回的信息
    {
        Debug.Log("ShareExternalCall(" + msg + ")");

        Dictionary<string, string> dict = anysdk.AnySDKUtil.stringToDictionary(msg);
        int code = System.Convert.ToInt32(dict["code"]);
        string msgstr = dict["msg"];

        switch (code)
        {
            case 0://分享成功
                ShareSuccessCallBack();
                break;
            case 1://分享失败
                ShareFailCallBack();
                break;
            case 2://取消分享
                ShareFailCallBack();
                break;
            case 3://分享过期
                ShareFailCallBack();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Only the first successful share (Game_Share_Counts still 0) offers the 300-diamond reward;
    /// the counter rises on every success.
    /// </summary>
    private void ShareSuccessCallBack()//分享成功提示
    {
        m_ShareCBPanel.active = true;
        m_RecordBreakPanel.active = false;

        if (Globe.Game_Share_Counts == 0)
        {
            m_ShareSuccess = true;

            m_ShareCBLabel.text = "分享成功,点击领取300钻石";
            m_ShareCBBtnLabel.text = "领取";
        }
        else
        {
            m_ShareSuccess = false;

            m_ShareCBLabel.text = "分享成功";
            m_ShareCBBtnLabel.text = "确定";
        }

        Globe.Game_Share_Counts++;
    }

    private void ShareFailCallBack()//分享失败提示
    {
        m_ShareCBPanel.active = true;
        m_RecordBreakPanel.active = false;

        m_ShareSuccess = false;

        m_ShareCBLabel.text = "分享失败";
        m_ShareCBBtnLabel.text = "确定";
    }

    /// <summary>
    /// With the reward on offer this posts "sharecounts" with an empty value; otherwise it just
    /// closes the panel.
    /// </summary>
    public void InputShareCBSureBtn()
    {
        if (m_ShareSuccess)
        {
            m_Game.LoadCanNotDoAny(true);

            string key = "sharecounts";
            string value = string.Empty;

            HTTPRequest request = new HTTPRequest(new Uri(Globe.Game_Server_Change_Data_Path), HTTPMethods.Post, OnSubmitShareArrived);
            request.AddField("MachineID", Globe.Game_Machine_ID);
            request.AddField("ChangeKey", key);
            request.AddField("ChangeValue", value);
            request.Send();
        }
        else
        {
            CloseShareCBPanel();
        }
    }

    /// <summary>
    /// The 300 diamonds are added only when a response arrived; a missing response closes the panel
    /// without a reward.
    /// </summary>
    public void OnSubmitShareArrived(HTTPRequest req, HTTPResponse resp)
    {
        m_Game.LoadCanNotDoAny(false);

        if (resp == null)//请求失败，不发放奖励
        {
            CloseShareCBPanel();
            return;
        }
        Globe.Game_Diamond_Count += 300;
        Globe.Game_Diamond_Count_Show += 300;

        UpdateDiamondCountShow();

        CloseShareCBPanel();
    }

    /// <summary>
    /// Returns to the record panel that the share result panel replaced.
    /// </summary>
    private void CloseShareCBPanel()
    {
        m_ShareCBPanel.active = false;
        m_RecordBreakPanel.active = true;
    }
    #endregion

    /// <summary>
    /// Looks up Game first because most later calls use m_Game, then refreshes the diamond and
    /// energy labels for whatever scene this is.
    /// </summary>
    void Start()
    {
        if (GameObject.FindGameObjectWithTag("EventObj").GetComponent<Game>() != null)
        {
            m_Game = GameObject.FindGameObjectWithTag("EventObj").GetComponent<Game>();
        }

        //初始化钻石与能量数量
        UpdateDiamondCountShow();
        UpdateEnergyCountLabel();

        switch (Globe.Game_Sate)
        {
            // Play scene: registers share and payment listeners, applies saved volume and control
            // mode, sets skill labels and sprites, sets up the plane-D panel and starts the record
            // counter from 0.
            case GameEnum.GAME_STATE_PLAY_START://正在游戏
                anysdk.AnySDKShare.getInstance().setListener(this, "ShareExternalCall");
                anysdk.AnySDKIAP.getInstance().setListener(this, "IAPExternalCall");
                AdjustAudio(Globe.Game_Aduio_Volume);
                SetChangeJoystickBtnSprite();
                if (Globe.JoyStickState == 0) SetBtnActivat(true); else SetBtnActivat(false);               
                UpdateSkillCountLabel();
                InitPlayScenePanel();
                m_SkillCDprogressBar.active = false;
                m_LocalTopScore = 0;//本地最高分记录从0开始
                m_RecordScoreLabel.text = Globe.Game_Local_Top_Score.ToString();
                m_ISkillSprite.spriteName = GetISkillSpriteName();
                m_SkillCDBtn.normalSprite = GetISkillSpriteName();
                m_SkillJCDBtn.normalSprite = GetISkillSpriteName();
                break;
            case GameEnum.GAME_STATE_PLAY_RECOVER://游戏死亡
                break;
            // Plane-select scene: registers only the payment listener and fills the starting
            // armour and speed bars.
            case GameEnum.GAME_STATE_START://选择飞船界面
                anysdk.AnySDKIAP.getInstance().setListener(this, "IAPExternalCall");
                AdjustAudio(Globe.Game_Aduio_Volume);
                SetChangeJoystickBtnSprite();

                //飞船起始护甲值，飞船起始速度值
                UpdateStartArmorProgressBar();
                UpdateStartSpeedProgressBar();
                break;
            // Upgrade scene: save and reset start disabled until an upgrade is made.
            case GameEnum.GAME_STATE_UPGRADE://更新飞船界面
                SetUGSaveAndResetBtnState(false);
                break;
            case 5://剧情界面1
                break;
            case 6://剧情界面2
                break;

        }
    }

    /// <summary>
    /// Runs the skill cooldown drain and the volume slider read every frame; both return early on
    /// scenes without those widgets.
    /// </summary>
    void Update()
    {
        UpdateSkillCDEffect();
        UpdateAudioSlider();
    }

    #region 场景类型分类
    /// <summary>
    /// true selects on-screen button control and false the joystick. Enabling follows the chosen
    /// mode, while isActivated follows it during play and is inverted in other states such as
    /// pause.
    /// </summary>
    private void SetBtnActivat(bool _state)
    {
        GameObject.FindGameObjectWithTag("LeftMoveButton").GetComponent<EasyButton>().enable = _state;
        GameObject.FindGameObjectWithTag("RightMoveButton").GetComponent<EasyButton>().enable = _state;
        GameObject.FindGameObjectWithTag("FluctuationMoveButton").GetComponent<EasyButton>().enable = _state;
        GameObject.FindGameObjectWithTag("LeftMoveButton").GetComponent<EasyButton>().isActivated = Globe.Game_Sate == GameEnum.GAME_STATE_PLAY_START ? _state : !_state;//状态调整
        GameObject.FindGameObjectWithTag("RightMoveButton").GetComponent<EasyButton>().isActivated = Globe.Game_Sate == GameEnum.GAME_STATE_PLAY_START ? _state : !_state;
        GameObject.FindGameObjectWithTag("FluctuationMoveButton").GetComponent<EasyButton>().isActivated = Globe.Game_Sate == GameEnum.GAME_STATE_PLAY_START ? _state : !_state;

        GameObject.FindGameObjectWithTag("JoyStick").GetComponent<EasyJoystick>().enable = !_state;
        GameObject.FindGameObjectWithTag("JoyStick").GetComponent<EasyJoystick>().isActivated = Globe.Game_Sate == GameEnum.GAME_STATE_PLAY_START ? !_state : _state;

        m_SkillCDBtn.active = _state;
        m_SkillJCDBtn.active = !_state;
        // Only the skill button of the chosen mode has its enabled state set here; the other
        // button is just hidden by the two lines above.
        if (!_state) GameObject.FindGameObjectWithTag("SkillButtonJ").GetComponent<UIButton>().isEnabled = Globe.Game_Sate == GameEnum.GAME_STATE_PLAY_START ? !_state : _state; else GameObject.FindGameObjectWithTag("SkillButton").GetComponent<UIButton>().isEnabled = Globe.Game_Sate == GameEnum.GAME_STATE_PLAY_START ? _state : !_state;

        // A skill button is never left enabled with no skill uses remaining, whatever the mode
        // switch above set.
        if (Globe.Game_Skill_Count <= Globe.Game_Crypt)
        {
            if (Globe.JoyStickState == 0)
            {
                GameObject.FindGameObjectWithTag("SkillButton").GetComponent<UIButton>().isEnabled = false;
            }
            else
            {
                GameObject.FindGameObjectWithTag("SkillButtonJ").GetComponent<UIButton>().isEnabled = false;
            }
        }
    }
    #endregion

    #region 最高分记录
    /// <summary>
    /// Adds one tick to the record counter every Game_Scoring_Speed seconds, the same rate used as
    /// the upper limit on valid scores.
    /// </summary>
    public void OpenRecordSlider()
    {
        InvokeRepeating("UpdateRecordSlider", Globe.Game_Scoring_Speed, Globe.Game_Scoring_Speed);
    }

    public void CloseRecordSlider()
    {
        CancelInvoke("UpdateRecordSlider");
    }

    /// <summary>
    /// Fills the record bar as ticks over the stored best, e.g. 50 ticks against a best of 200
    /// gives 0.25; nothing happens while no best exists or play is not running.
    /// </summary>
    private void UpdateRecordSlider()
    {
        if (Globe.Game_Sate != GameEnum.GAME_STATE_PLAY_START) return;

        if (Globe.Game_Local_Top_Score == 0) return;

        m_LocalTopScore++;

        float localTopScore = m_LocalTopScore;
        float curScore = Globe.Game_Local_Top_Score;

        m_RecordScoreSlider.value = localTopScore / curScore;

        // Once the tick count reaches the stored best the record-broken label is shown and the
        // invoke is cancelled.
        if (m_LocalTopScore >= Globe.Game_Local_Top_Score)
        {
            m_RecordBreakLabel.active = true;
            CloseRecordSlider();
        }
    }
    #endregion
}
