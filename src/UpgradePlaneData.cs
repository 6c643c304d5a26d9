/*
 * One row of upgrade data for a single level. For each of armor, speed and the two skills it holds
 * the value at that level plus two integer costs, NE and ND.
 */
using UnityEngine;

public class UpgradePlaneData {

	public int				m_Level;
	public float			m_ArmorV;
	public int				m_UGArmorNE;
	public int				m_UGArmorND;
	public float			m_SpeedV;
	public int				m_UGSpeedNE;
	public int				m_UGSpeedND;
	public float			m_ISkillEffect;
	public int				m_UGISkillNE;
	public int				m_UGISkillND;
	public float			m_PSkillEffect;
	public int				m_UGPSkillNE;
	public int				m_UGPSkillND;

	/// <summary>
	/// Parameters come in value, NE, ND triples per stat, in the order armor, speed, initiative
	/// skill, passive skill. Adjacent int costs can be swapped without a compile error.
	/// </summary>
	public UpgradePlaneData( int _Level,
	                        float _ArmorV, int _UGArmorNE, int _UGArmorND,
	                        float _SpeedV, int _UGSpeedNE, int _UGSpeedND,
	                        float _ISkillEffect, int _UGISkillNE, int _UGISkillND,
	                        float _PSkillEffect, int _UGPSkillNE, int _UGPSkillND)
	{
		m_Level = _Level;
		m_ArmorV = _ArmorV;
		m_UGArmorNE = _UGArmorNE;
		m_UGArmorND = _UGArmorND;
		m_SpeedV = _SpeedV;
		m_UGSpeedNE = _UGSpeedNE;
		m_UGSpeedND = _UGSpeedND;
		m_ISkillEffect = _ISkillEffect;
		m_UGISkillNE = _UGISkillNE;
		m_UGISkillND = _UGISkillND;
		m_PSkillEffect = _PSkillEffect;
		m_UGPSkillNE = _UGPSkillNE;
		m_UGPSkillND = _UGPSkillND;
	}
}
