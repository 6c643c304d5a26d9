/*
 * Drives a plane-selection panel. Each frame it compares the selected index in Globe with the
 * index it last drew, and when they differ it redraws the panel from Globe's plane data lists and
 * from the Game component on the object tagged EventObj. The redraw covers names, lock state,
 * unlock prices, armor and speed bars, skill buttons and the start button. Start registers this
 * panel's offset, count and GameObject in Globe. A one-second repeating timer, started by
 * OpenRecoverActionPoints, counts down and grants action points up to a cap, with
 * UpdateActionPoints keeping the label and start button in step.
 */
using UnityEngine;

public class ChoosePlane : MonoBehaviour {

    public int m_Offset;
    //Plane Object
    public GameObject[] m_PlaneObj;
    //Need Change Color Label
    public UILabel[] m_NeedChangeColorLabel;
    //ActionPoints CD Label
    public UILabel m_ActionPointsCDLabel;
    //Action Points Label
    public UILabel m_ActionPointsVLabel;
    //Armor Value Label
    public UILabel m_ArmorVLabel;
    //Speed Value Label
    public UILabel m_SpeedVLabel;
    //Armor ProgressBar
    public UISlider m_ArmorProgressBar;
    //Speed ProgressBar
    public UISlider m_SpeedProgressBar;
    //UD Unlock Button
    public UIButton m_UDUnlockBtn;
    //UE Unlock Button
    public UIButton m_UEUnlockBtn;
    //Start Game Button
    public UIButton m_StartGameBtn;
    //Upgrade Button
    public UIButton m_UpgradeBtn;
    //Locked Sprite
    public GameObject m_LockedSprite;
    //Plane Sprite
    public GameObject[] m_PlaneSprite;
    //Unlock Button Label
    public UILabel[] m_UnlockBtnLabel;
    //Unlock Hint Label
    public UILabel m_UnlockHintLabel;
    //Skill Label
    public UILabel[] m_SkillLabel;
    //Skill Describe Label
    public UILabel m_SkillDesLabel;
    //Skill Button
    public UIButton[] m_SkillBtn;
    //Choose Plane Btn
    public UIButton[] m_ChoosePlaneBtn;
    //Plane Name Label
    public UILabel m_PlaneName;
    //Plane Role Name Label
    public UILabel m_PlaneRoleName;

    /***************************************Outside***************************************/
    //The index of plane
    public int m_Index;
    /*************************************************************************************/

    //Action Points CD Time
    private int m_ActionPointsCDTime = 600;
    //Skill Index, 1-Initiative , 2-Passive
    private int m_SkillIndex = 1;
    
	// Use this for initialization
	void Start () {

        Globe.list_offset = m_Offset;
        Globe.list_count = m_PlaneObj.Length;
        Globe.ListPanel = gameObject;
        // No list index equals -2, so the first Update always differs from Globe.list_currentIndex
        // and builds the panel once.
        m_Index = -2;
        m_SkillIndex = 1;
        UpdateActionPoints();
	}
	
	// Update is called once per frame
	void Update () {

        // An armor label of "0" means the panel has not been filled with real values yet, so
        // m_Index is reset to -1 and the redraw below runs again.
        if (m_ArmorVLabel.text == "0")
        {
            m_Index = -1;
        }

        if (m_Index != Globe.list_currentIndex)
        {
            // If either data list is still empty, the method leaves m_Index unchanged, so the same
            // comparison succeeds and retries on the next frame once the data has loaded.
            if (Globe.Game_Plane_Data_List.Count == 0)
            {
                return;
            }
            if (Globe.Game_Plane_Fixation_Data_List.Count == 0)
            {
                return;
            }

            PlaneData currentPlaneData = Globe.Game_Plane_Data_List[Globe.list_currentIndex];
            PlaneFixationData currentPlaneFixationData = Globe.Game_Plane_Fixation_Data_List[Globe.list_currentIndex];
            Game gameRef = GameObject.FindGameObjectWithTag("EventObj").GetComponent<Game>();

            // An m_Own value of 1 marks the plane as owned; any other value shows the lock sprite
            // and both unlock buttons with their prices.
            if (currentPlaneData.m_Own == 1)
            {
                OwnPlane(true);
            }
            else
            {
                OwnPlane(false);
                m_UnlockBtnLabel[0].text = UnlockNeedDiamon().ToString() + "钻石解锁";
                m_UnlockBtnLabel[1].text = UnlockNeedEnergy().ToString() + "能量解锁";
            }
            
            //设置护甲与速度值
            float armorV = gameRef.GetPlaneVData(Globe.list_currentIndex, GameEnum.PLANE_DATA_TYPE_ARMOR, currentPlaneData.m_ArmorLevel);
            float speedV = gameRef.GetPlaneVData(Globe.list_currentIndex, GameEnum.PLANE_DATA_TYPE_SPEED, currentPlaneData.m_SpeedLevel);
            m_ArmorVLabel.text = armorV.ToString();
            m_SpeedVLabel.text = speedV.ToString();

            //设置进度条
            float maxArmorV = Globe.Game_Plane_Fixation_Data_List[4].m_MaxArmorV;
            float maxSpeedV = Globe.Game_Plane_Fixation_Data_List[4].m_MaxSpeedV;
            // The bar is filled inversely. For example, armor 60 against a maximum of 200 gives
            // 0.3, so sliderValue becomes 0.7. Both maxima are taken from the list entry at index
            // 4, not from the current plane.
            float percentArmorV = armorV / maxArmorV;
            float percentSpeedV = speedV / maxSpeedV;
            m_ArmorProgressBar.sliderValue = 1f - percentArmorV;
            m_SpeedProgressBar.sliderValue = 1f - percentSpeedV;

            //设置技能描述
            SetSkillDesLabel(m_SkillIndex);

            //显示与隐藏向左向右按键
            m_ChoosePlaneBtn[0].active = Globe.list_currentIndex == 0 ? false : true;
            // Index 0 hides the left arrow and index 4 hides the right arrow, which bounds the
            // selection to five planes.
            m_ChoosePlaneBtn[1].active = Globe.list_currentIndex == 4 ? false : true;
            m_SkillLabel[0].text = "主动：" + currentPlaneFixationData.m_InitiativeSkillName;
            m_SkillLabel[1].text = "被动：" + currentPlaneFixationData.m_PassiveSkillName;
            m_PlaneName.text = currentPlaneFixationData.m_Name;
            m_PlaneRoleName.text = currentPlaneFixationData.m_RoleName;

            // GetPlaneTypeLabelColor expects the 1-based plane number, so the 0-based list index
            // is shifted by one.
            SetStartLabelColor(Globe.list_currentIndex+1);

            UpdateActionPoints();

            // Recording the drawn index last means that an early return above leaves the panel
            // marked as stale.
            m_Index = Globe.list_currentIndex;
        }
	}

    private void SetStartLabelColor(int _Param)//1-5
    {
        Game gameRef = GameObject.FindGameObjectWithTag("EventObj").GetComponent<Game>();
        Color newcolor = gameRef.GetPlaneTypeLabelColor(_Param);
        m_PlaneName.color = newcolor;
    }

    private void OwnPlane(bool _Own)
    {
         //是否隐藏UnlockBtn
         m_UDUnlockBtn.active = !_Own;
         m_UEUnlockBtn.active = !_Own;

         //是否隐藏FightBtn和UpgradeBtn
         m_StartGameBtn.active = _Own;
         m_UpgradeBtn.active = _Own;

         //Locked Sprite
         if (_Own == false)
         {
             m_LockedSprite.SetActive(true);
             // The single shared lock sprite is re-parented under the current plane's sprite and
             // offset 120 units along x in that sprite's local space, so it follows whichever
             // plane is shown.
             m_LockedSprite.transform.parent = m_PlaneSprite[Globe.list_currentIndex].transform;
             m_LockedSprite.transform.localPosition = new Vector3(120, 0, 0);
         }
         else
             m_LockedSprite.SetActive(false);
    }

    #region "Unlock"

    public int UnlockNeedDiamon()
    {
        PlaneData currentPlaneData = Globe.Game_Plane_Data_List[Globe.list_currentIndex];
        int NeedDiamon = 0;
        // Only PLANE_B to PLANE_E have a price; any other ID, PLANE_A included, falls through and
        // returns 0.
        switch (currentPlaneData.m_ID)
        {
            case GameEnum.PLANE_B:
                NeedDiamon = 300;
                break;
            case GameEnum.PLANE_C:
                NeedDiamon = 600;
                break;
            case GameEnum.PLANE_D:
                NeedDiamon = 1000;
                break;
            case GameEnum.PLANE_E:
                NeedDiamon = 2000;
                break;
        }
        return NeedDiamon;
    }
    
    public int UnlockNeedEnergy()
    {
        PlaneData currentPlaneData = Globe.Game_Plane_Data_List[Globe.list_currentIndex];
        int NeedEnergy = 0;
        switch (currentPlaneData.m_ID)
        {
            case GameEnum.PLANE_B:
                NeedEnergy = 1000;
                break;
            case GameEnum.PLANE_C:
                NeedEnergy = 2000;
                break;
            case GameEnum.PLANE_D:
                NeedEnergy = 3000;
                break;
            case GameEnum.PLANE_E:
                NeedEnergy = 4000;
                break;
        }
        return NeedEnergy;
    }

    public void SetUnlockHintLabel(int _UnlockType, string _ErrorHint="")
    {
        // A non-empty error hint takes priority. Otherwise an _UnlockType of 1 asks about
        // diamonds, and every other value asks about energy. The plane name is read from
        // m_PlaneName, which Update sets.
        if (_ErrorHint != string.Empty)
        {
            m_UnlockHintLabel.text = _ErrorHint;
        }
        else if (_UnlockType == 1)
        {
            m_UnlockHintLabel.text = "确定使用" + UnlockNeedDiamon().ToString() + "钻石解锁" + m_PlaneName.text + "？";
        }
        else
        {
            m_UnlockHintLabel.text = "确定使用" + UnlockNeedEnergy().ToString() + "能量解锁" + m_PlaneName.text + "？";
        }
    }

    #endregion

    public void SetSkillDesLabel(int _SkillType)
    {
        string SkillSprite1 = string.Empty;
        string SkillSprite1_Sel = string.Empty;
        string SkillSprite2 = string.Empty;
        string SkillSprite2_Sel = string.Empty;
        // The 0-based index plus one is matched against the plane constants. An index with no
        // matching case leaves all four sprite names empty.
        switch (Globe.list_currentIndex + 1)
        {
            case GameEnum.PLANE_A:
                SkillSprite1 = "hudun";
                SkillSprite2 = "houjia";
                SkillSprite1_Sel = "hudun_gaoliang";
                SkillSprite2_Sel = "houjia_gaoliang";
                break;
            case GameEnum.PLANE_B:
                SkillSprite1 = "liangzipao";
                SkillSprite2 = "xishou";
                SkillSprite1_Sel = "liangzipao_gaoliang";
                SkillSprite2_Sel = "xishou_gaoliang";
                break;
            case GameEnum.PLANE_C:
                SkillSprite1 = "shunyi";
                SkillSprite2 = "jisu";
                SkillSprite1_Sel = "shunyi_gaoliang";
                SkillSprite2_Sel = "jisu_gaoliang";
                break;
            case GameEnum.PLANE_D:
                SkillSprite1 = "shikongniuqu";
                SkillSprite2 = "yinxing";
                SkillSprite1_Sel = "shikongniuqu_gaoliang";
                SkillSprite2_Sel = "yinxing_gaoliang";
                break;
            case GameEnum.PLANE_E:
                SkillSprite1 = "heidong";
                SkillSprite2 = "xiufu";
                SkillSprite1_Sel = "heidong_gaoliang";
                SkillSprite2_Sel = "xiufu_gaoliang";
                break;
        }

        m_SkillBtn[0].normalSprite = SkillSprite1;
        m_SkillBtn[1].normalSprite = SkillSprite2;
        // Both buttons are first reset to their normal sprites, then only the chosen one gets its
        // highlighted sprite. _SkillType must be 1 or 2 to index the two-element button array.
        m_SkillBtn[_SkillType - 1].normalSprite = _SkillType == 1 ? SkillSprite1_Sel : SkillSprite2_Sel;

        // Storing the chosen tab lets Update re-apply the same skill tab when the player switches
        // planes.
        m_SkillIndex = _SkillType;
        Game gameRef = GameObject.FindGameObjectWithTag("EventObj").GetComponent<Game>();
        m_SkillDesLabel.text = gameRef.GetSkillDes(_SkillType);
    }

    public void UpdateActionPoints()
    {
        // The displayed count is clamped at zero before being written to the label.
        if (Globe.Game_Action_Points_Show < 0)
            Globe.Game_Action_Points_Show = 0;
        m_ActionPointsVLabel.text = Globe.Game_Action_Points_Show.ToString();

        if (Globe.Game_Plane_Data_List.Count > 0)
        {
            if (Globe.Game_Plane_Data_List[Globe.list_currentIndex].m_Own == 1)
            {
                // For an owned plane, the start button appears only while Game_Action_Points is
                // greater than Game_Crypt. For an unowned plane, OwnPlane has already hidden it.
                m_StartGameBtn.active = Globe.Game_Action_Points <= Globe.Game_Crypt ? false : true;
            }
        }
    }

    public void OpenRecoverActionPoints(int _ActionPointsCDTime)
    {
        m_ActionPointsCDTime = _ActionPointsCDTime;
        // The first call runs immediately, then repeats every second until CancelInvoke stops it.
        InvokeRepeating("RecoverActionPoints", 0, 1);
    }

    private void RecoverActionPoints()
    {
        // Above the cap of Game_Crypt plus 10, the countdown only shows zero and returns, leaving
        // the repeating timer running.
        if (Globe.Game_Action_Points > 10 + Globe.Game_Crypt)
        {
            m_ActionPointsCDLabel.text = "00：00";
            return;
        }
        // Seconds are shown as minutes and seconds, zero-padded. For example, 600 shows "10：00"
        // and 75 shows "01：15". The value is decremented only after it is displayed.
        m_ActionPointsCDLabel.text = (m_ActionPointsCDTime / 60).ToString("00") + "：" + (m_ActionPointsCDTime % 60).ToString("00");
        m_ActionPointsCDTime--;
        // When the countdown expires below the cap, one point is added and the timer restarts at
        // 600 s. Once the cap is reached, the repeat is cancelled and the countdown shows zero.
        if (m_ActionPointsCDTime <= 0)
        {
            if (Globe.Game_Action_Points < Globe.Game_Crypt + 10)
            {
                m_ActionPointsCDTime = 600;
                // The grant time is recorded from the local clock in
                // Globe.Game_Action_Points_Server_Time, alongside the point increment.
                Globe.Game_Action_Points_Server_Time = System.DateTime.Now;
                Globe.Game_Action_Points++;
                Globe.Game_Action_Points_Show++;//修改行动力显示bug
            }
            if (Globe.Game_Action_Points >= Globe.Game_Crypt + 10)
            {
                m_ActionPointsCDLabel.text = "00：00";
                CancelInvoke("RecoverActionPoints");
            }
            // Refreshes the points label and the start button state after a possible increment or
            // cancel.
            UpdateActionPoints();
        }
    }
}
