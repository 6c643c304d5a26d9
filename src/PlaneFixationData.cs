using UnityEngine;

/// <summary>
/// Fixed, per-plane reference data: display names, the two skill names and the maximum value of
/// each stat.
/// </summary>
public class PlaneFixationData {
	public int			m_ID;
	public string		m_Name;
	public string		m_RoleName;
	/// <summary>
	/// UpgradePlane divides the current stat value by these maxima to set its sliders. It also
	/// compares the current value for exact equality with them to decide that a stat is fully
	/// upgraded.
	/// </summary>
	public float		m_MaxArmorV;
	public float		m_MaxSpeedV;
	public float		m_MaxISkillEffect;
	public float		m_MaxPSkillEffect;
	public string		m_InitiativeSkillName;
	public string		m_PassiveSkillName;

	public PlaneFixationData( int _id, string _name, string _RoleName, 
	                         float _MaxArmorV, float _MaxSpeedV, float _MaxISkillEffect, float _MaxPSkillEffect,
	                         string _InitiativeSkillName, string _PassiveSkillName)
	{
		m_ID 							= _id;
		m_Name 							= _name;
		m_RoleName 						= _RoleName;
		m_MaxArmorV 					= _MaxArmorV;
		m_MaxSpeedV 					= _MaxSpeedV;
		m_MaxISkillEffect 				= _MaxISkillEffect;
		m_MaxPSkillEffect 				= _MaxPSkillEffect;
		m_InitiativeSkillName 			= _InitiativeSkillName;
		m_PassiveSkillName 				= _PassiveSkillName;
	}
}
