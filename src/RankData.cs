/*
 * One leaderboard row: rank, name and score, plus user fields. RankScript shows the rank, name,
 * score and plane-type entries.
 */
using UnityEngine;

public class RankData {
	public int 				m_RankV;
	public string 			m_NameV;
	public int				m_ScoreV;
	public int				m_UserPType;
	public int				m_UserControl;
	public float			m_UserAudioV;
	/// <summary>
	/// Only the first three arguments are required. The user fields default to 0, 0 and 1.0f.
	/// </summary>
	public RankData(int _RankV, string _NameV, int _ScoreV, int _UserPType = 0, int _UserControl = 0, float _UserAudioV = 1.0f)
	{
		m_RankV 		= _RankV;
		m_NameV 		= _NameV;
		m_ScoreV 		= _ScoreV;
		m_UserPType 	= _UserPType;
		m_UserControl 	= _UserControl;
		m_UserAudioV 	= _UserAudioV;
	}
}
