/*
 * Fills the upgrade screen for the plane at Globe.list_currentIndex. It reads that plane's levels
 * and fixed data, then asks Game for the current value and the two upgrade costs of each stat. It
 * writes the labels and sliders and turns cost labels red when a stat is maxed or a cost exceeds
 * what is available. Finally it shows only the selected plane's model. Each four-slot label and
 * slider array is ordered armor, speed, initiative skill, passive skill. SetUGHintErrorLabel lets
 * other code mark one cost label red, with optional text.
 */
using UnityEngine;

public class UpgradePlane : MonoBehaviour {
	public UILabel[]				m_DesLabel;
	public UISlider[]				m_ProgressBar;
	public UILabel[]				m_ProgressBarLabel;
	public UILabel					m_ISkillDesLabel;
	public UILabel					m_PSkillDesLabel;
	public UILabel[]				m_UgNELabel;
	public UILabel[]				m_UgNDLabel;
	public GameObject[]				m_PlaneShow;
	public int[]					m_UGChangeValue;

	public void UpdateShowData()
	{
		// Both global lists are indexed with the same value, so they must stay parallel per plane.
		PlaneData _tempData 				= Globe.Game_Plane_Data_List[ Globe.list_currentIndex];
		PlaneFixationData _tempFIData		= Globe.Game_Plane_Fixation_Data_List[ Globe.list_currentIndex];
		Game _temp_Game						= GameObject.FindGameObjectWithTag( "EventObj").GetComponent<Game>();

		float _tempArmorV 				= _temp_Game.GetPlaneVData( Globe.list_currentIndex, GameEnum.PLANE_DATA_TYPE_ARMOR, _tempData.m_ArmorLevel);
		float _tempSpeedV 				= _temp_Game.GetPlaneVData( Globe.list_currentIndex, GameEnum.PLANE_DATA_TYPE_SPEED, _tempData.m_SpeedLevel);
		float _tempISkillV		 		= _temp_Game.GetPlaneVData( Globe.list_currentIndex, GameEnum.PLANE_DATA_TYPE_ISKILL, _tempData.m_ISkillLevel);
		float _tempPSkillV				= _temp_Game.GetPlaneVData( Globe.list_currentIndex, GameEnum.PLANE_DATA_TYPE_PSKILL, _tempData.m_PSkillLevel);

		float _tempArmorNE 				= _temp_Game.GetPlaneUGNE( Globe.list_currentIndex, GameEnum.PLANE_DATA_TYPE_ARMOR, _tempData.m_ArmorLevel);
		float _tempSpeedNE 				= _temp_Game.GetPlaneUGNE( Globe.list_currentIndex, GameEnum.PLANE_DATA_TYPE_SPEED, _tempData.m_SpeedLevel);
		float _tempISkillNE		 		= _temp_Game.GetPlaneUGNE( Globe.list_currentIndex, GameEnum.PLANE_DATA_TYPE_ISKILL, _tempData.m_ISkillLevel);
		float _tempPSkillNE				= _temp_Game.GetPlaneUGNE( Globe.list_currentIndex, GameEnum.PLANE_DATA_TYPE_PSKILL, _tempData.m_PSkillLevel);

		float _tempArmorND 				= _temp_Game.GetPlaneUGND( Globe.list_currentIndex, GameEnum.PLANE_DATA_TYPE_ARMOR, _tempData.m_ArmorLevel);
		float _tempSpeedND 				= _temp_Game.GetPlaneUGND( Globe.list_currentIndex, GameEnum.PLANE_DATA_TYPE_SPEED, _tempData.m_SpeedLevel);
		float _tempISkillND		 		= _temp_Game.GetPlaneUGND( Globe.list_currentIndex, GameEnum.PLANE_DATA_TYPE_ISKILL, _tempData.m_ISkillLevel);
		float _tempPSkillND				= _temp_Game.GetPlaneUGND( Globe.list_currentIndex, GameEnum.PLANE_DATA_TYPE_PSKILL, _tempData.m_PSkillLevel);

		m_DesLabel[0].text 				= "装甲 Lv" + _tempData.m_ArmorLevel.ToString();
		m_DesLabel[1].text 				= "速度 Lv" + _tempData.m_SpeedLevel.ToString();
		m_DesLabel[2].text 				= _tempFIData.m_InitiativeSkillName;
		m_DesLabel[3].text 				= _tempFIData.m_PassiveSkillName;

		// The slider is filled inversely. Example: armor 30 of a 120 cap gives 1 - 0.25 = 0.75,
		// and a maxed stat gives 0.
		m_ProgressBar[0].sliderValue 	= 1.0f - ( _tempArmorV / _tempFIData.m_MaxArmorV);
		m_ProgressBar[1].sliderValue 	= 1.0f - ( _tempSpeedV / _tempFIData.m_MaxSpeedV);
		m_ProgressBar[2].sliderValue 	= 1.0f - ( _tempISkillV / _tempFIData.m_MaxISkillEffect);
		m_ProgressBar[3].sliderValue 	= 1.0f - ( _tempPSkillV / _tempFIData.m_MaxPSkillEffect);

		m_ProgressBarLabel[0].text 		= _tempArmorV.ToString() + " / " + _tempFIData.m_MaxArmorV.ToString();
		m_ProgressBarLabel[1].text 		= _tempSpeedV.ToString() + " / " + _tempFIData.m_MaxSpeedV.ToString();
		// Skill bars show the level against a fixed Lv30, not the effect value against its cap.
		m_ProgressBarLabel[2].text 		= "Lv" + _tempData.m_ISkillLevel.ToString() + " / Lv30";
		m_ProgressBarLabel[3].text 		= "Lv" + _tempData.m_PSkillLevel.ToString() + " / Lv30";

		// Arguments 1 and 2 select the initiative and passive skill descriptions. The plane index
		// is not passed.
		m_ISkillDesLabel.text 			= _temp_Game.GetSkillDes( 1);
		m_PSkillDesLabel.text 			= _temp_Game.GetSkillDes( 2);

		// Labels persist between calls, so colours are reset first. Otherwise a red left by an
		// earlier plane or a failed upgrade would remain. m_UgNDLabel is indexed by m_UgNELabel's
		// length, so it must be at least as long.
		for( int i = 0; i < m_UgNELabel.Length; i ++)
		{
			m_UgNELabel[i].color = Color.white;
			m_UgNDLabel[i].color = Color.white;
		}

		// A stat counts as maxed only when its value exactly equals the cap. In that case both
		// costs show "---" in red.
		if( _tempArmorV == _tempFIData.m_MaxArmorV)
		{
			m_UgNELabel[0].text 		= "---";
			m_UgNDLabel[0].text 		= "---";
			m_UgNELabel[0].color 		= Color.red;
			m_UgNDLabel[0].color 		= Color.red;
		}else{
			m_UgNELabel[0].text 		= _tempArmorNE.ToString();
			m_UgNDLabel[0].text 		= _tempArmorND.ToString();
			// Affordability compares each cost against the count minus Globe.Game_Crypt. Example:
			// energy 500 and crypt 100 leave 400, so a cost of 450 turns red.
			if( _tempArmorNE > Globe.Game_Energy_Count - Globe.Game_Crypt)
			{
				m_UgNELabel[0].color 	= Color.red;
			}
			if( _tempArmorND > Globe.Game_Diamond_Count - Globe.Game_Crypt)
			{
				m_UgNDLabel[0].color 	= Color.red;
			}
		}
		if( _tempSpeedV == _tempFIData.m_MaxSpeedV)
		{
			m_UgNELabel[1].text 		= "---";
			m_UgNDLabel[1].text 		= "---";
			m_UgNELabel[1].color 		= Color.red;
			m_UgNDLabel[1].color 		= Color.red;
		}else{
			m_UgNELabel[1].text 		= _tempSpeedNE.ToString();
			m_UgNDLabel[1].text 		= _tempSpeedND.ToString();
			if( _tempSpeedNE > Globe.Game_Energy_Count - Globe.Game_Crypt)
			{
				m_UgNELabel[1].color 	= Color.red;
			}
			if( _tempSpeedND > Globe.Game_Diamond_Count - Globe.Game_Crypt)
			{
				m_UgNDLabel[1].color 	= Color.red;
			}
		}
		if( _tempISkillV == _tempFIData.m_MaxISkillEffect)
		{
			m_UgNELabel[2].text 		= "---";
			m_UgNDLabel[2].text 		= "---";
			m_UgNELabel[2].color 		= Color.red;
			m_UgNDLabel[2].color 		= Color.red;
		}else{
			m_UgNELabel[2].text 		= _tempISkillNE.ToString();
			m_UgNDLabel[2].text 		= _tempISkillND.ToString();
			if( _tempISkillNE > Globe.Game_Energy_Count - Globe.Game_Crypt)
			{
				m_UgNELabel[2].color 	= Color.red;
			}
			if( _tempISkillND > Globe.Game_Diamond_Count - Globe.Game_Crypt)
			{
				m_UgNDLabel[2].color 	= Color.red;
			}
		}
		if( _tempPSkillV == _tempFIData.m_MaxPSkillEffect)
		{
			m_UgNELabel[3].text 		= "---";
			m_UgNDLabel[3].text 		= "---";
			m_UgNELabel[3].color 		= Color.red;
			m_UgNDLabel[3].color 		= Color.red;
		}else{
			m_UgNELabel[3].text 		= _tempPSkillNE.ToString();
			m_UgNDLabel[3].text 		= _tempPSkillND.ToString();
			if( _tempPSkillNE > Globe.Game_Energy_Count - Globe.Game_Crypt)
			{
				m_UgNELabel[3].color 	= Color.red;
			}
			if( _tempPSkillND > Globe.Game_Diamond_Count - Globe.Game_Crypt)
			{
				m_UgNDLabel[3].color 	= Color.red;
			}
		}

		for( int i = 0; i < m_PlaneShow.Length; i ++)
		{
			// Only the model whose slot matches the current plane index stays active.
			m_PlaneShow[i].active 		= ( i== Globe.list_currentIndex)? true : false;
		}
	}

	// Use this for initialization
	void Start () {
		// UpdateShowData runs before m_UGChangeValue is allocated, so it must not depend on that
		// array.
		UpdateShowData ();
		m_UGChangeValue = new int[6];
		for( int idx = 0; idx < 6; idx ++)
		{
			m_UGChangeValue[ idx] = 0;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// _DataType is 1-based: 1 to 4 map to slots 0 to 3. _BtnType 1 targets the m_UgNELabel slot
	/// and any other value targets the m_UgNDLabel slot. An empty _ErrorStr leaves the text alone
	/// and only turns the label red. Example: (3, 2) turns m_UgNDLabel[2] red.
	/// </summary>
	public void SetUGHintErrorLabel( int _DataType, int _BtnType, string _ErrorStr = "")
	{
		if( _ErrorStr != string.Empty)
		{
			if( _BtnType == 1)
			{
				m_UgNELabel[ _DataType - 1].text = _ErrorStr;
			}else{
				m_UgNDLabel[ _DataType - 1].text = _ErrorStr;
			}
		}
		if( _BtnType == 1)
		{
			m_UgNELabel[ _DataType - 1].color = Color.red;
		}else{
			m_UgNDLabel[ _DataType - 1].color = Color.red;
		}
	}
}
