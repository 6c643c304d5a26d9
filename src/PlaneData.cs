/*
 * Mutable per-plane record holding an ID, an ownership int and four upgrade levels. UpgradePlane
 * reads the levels to look up current values and costs.
 */
using UnityEngine;

public class PlaneData {

	public int 					m_ID;
	public int					m_Own;
	public int 					m_ArmorLevel;
	public int 					m_SpeedLevel;
	public int 					m_ISkillLevel;
	public int 					m_PSkillLevel;
	public PlaneData( int _id, int _Own, int _ArmorLevel, int _SpeedLevel, int _ISkillLevel, int _PSkillLevel)
	{
		m_ID 			= _id;
		m_Own 			= _Own;
		m_ArmorLevel 	= _ArmorLevel;
		m_SpeedLevel 	= _SpeedLevel;
		m_ISkillLevel 	= _ISkillLevel;
		m_PSkillLevel 	= _PSkillLevel;
	}
}
