/*
 * Builds the on-screen leaderboard from Globe.Game_Rank_Data. The four scene label objects (rank,
 * name, score, plane type) serve as row 1. Every later row is a clone of them placed 0.14 units
 * lower and parented under the scroll view. Rows are kept in a dictionary keyed 1..Count, each
 * holding its four labels in that order. CleanRank destroys only the clones, so the templates stay
 * available for the next InitRank.
 */
using UnityEngine;

public class RankScript : MonoBehaviour {

	public Transform m_ParentScrollView;
	public GameObject m_RankRVLabel;
	public GameObject m_RankNVLabel;
	public GameObject m_RankSVLabel;
	public GameObject m_RankUVLabel;

	//<!-- record rank
	private System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<GameObject>> m_RankLabelDic;

	/// <summary>
	/// Calls CleanRank first, so running this again replaces the earlier clones instead of stacking
	/// new ones on top. Example: with 3 entries, row 1 uses the templates and rows 2 and 3 are
	/// clones at template y minus 0.14 and minus 0.28. With an empty list neither loop runs, and
	/// the templates keep whatever text they already had.
	/// </summary>
	public void InitRank()
	{
		CleanRank ();
		m_RankLabelDic = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<GameObject>>();
		// World positions of the templates. They serve as running cursors, moved down one step
		// after each cloned row.
		Vector3 _temp_v3_RV = m_RankRVLabel.transform.position;
		Vector3 _temp_v3_NV = m_RankNVLabel.transform.position;
		Vector3 _temp_v3_SV = m_RankSVLabel.transform.position;
		Vector3 _temp_v3_UV = m_RankUVLabel.transform.position;
		for( int idx = 1; idx < Globe.Game_Rank_Data.Count + 1; idx ++)
		{
			if( idx == 1)
			{
				System.Collections.Generic.List<GameObject>  _temp_GO_L = new System.Collections.Generic.List<GameObject>();
				_temp_GO_L.Add( m_RankRVLabel);
				_temp_GO_L.Add( m_RankNVLabel);
				_temp_GO_L.Add( m_RankSVLabel);
				_temp_GO_L.Add( m_RankUVLabel);
				m_RankLabelDic[ idx] = _temp_GO_L;
			}
			else
			{
				// The clone is created at the cursor's world position, 0.14 below the previous
				// row.
				GameObject _temp_go_RV = Instantiate( m_RankRVLabel, new Vector3( _temp_v3_RV.x, _temp_v3_RV.y - 0.14f, _temp_v3_RV.z), Quaternion.identity) as GameObject;
				GameObject _temp_go_NV = Instantiate( m_RankNVLabel, new Vector3( _temp_v3_NV.x, _temp_v3_NV.y - 0.14f, _temp_v3_NV.z), Quaternion.identity) as GameObject;
				GameObject _temp_go_SV = Instantiate( m_RankSVLabel, new Vector3( _temp_v3_SV.x, _temp_v3_SV.y - 0.14f, _temp_v3_SV.z), Quaternion.identity) as GameObject;
				GameObject _temp_go_UV = Instantiate( m_RankUVLabel, new Vector3( _temp_v3_UV.x, _temp_v3_UV.y - 0.14f, _temp_v3_UV.z), Quaternion.identity) as GameObject;
				// Advance every cursor so the next clone lands one more row lower.
				_temp_v3_RV.y -= 0.14f;
				_temp_v3_NV.y -= 0.14f;
				_temp_v3_SV.y -= 0.14f;
				_temp_v3_UV.y -= 0.14f;
				System.Collections.Generic.List<GameObject>  _temp_GO_L = new System.Collections.Generic.List<GameObject>();
				_temp_GO_L.Add( _temp_go_RV);
				_temp_GO_L.Add( _temp_go_NV);
				_temp_GO_L.Add( _temp_go_SV);
				_temp_GO_L.Add( _temp_go_UV);
				m_RankLabelDic[ idx] = _temp_GO_L;
				// Reparenting keeps the world transform, so localScale is reset to one afterwards
				// to give clones a plain unit scale inside the scroll view.
				_temp_go_RV.transform.parent = m_ParentScrollView;
				_temp_go_NV.transform.parent = m_ParentScrollView;
				_temp_go_SV.transform.parent = m_ParentScrollView;
				_temp_go_UV.transform.parent = m_ParentScrollView;
				_temp_go_RV.transform.localScale = Vector3.one;
				_temp_go_NV.transform.localScale = Vector3.one;
				_temp_go_SV.transform.localScale = Vector3.one;
				_temp_go_UV.transform.localScale = Vector3.one;
			}

		}
		// 0-based index into the rank list, always one behind the 1-based dictionary key.
		int _temp_idx = 0;
		for( int idx = 1; idx <= Globe.Game_Rank_Data.Count; idx ++)
		{
			m_RankLabelDic[ idx][0].GetComponent<UILabel>().text = Globe.Game_Rank_Data[ _temp_idx].m_RankV.ToString();
			m_RankLabelDic[ idx][1].GetComponent<UILabel>().text = Globe.Game_Rank_Data[ _temp_idx].m_NameV;
			m_RankLabelDic[ idx][2].GetComponent<UILabel>().text = Globe.Game_Rank_Data[ _temp_idx].m_ScoreV.ToString();
			// The plane-type text and its colour both come from the Game component on the object
			// tagged "EventObj". It is looked up twice for each row.
			string _temp_Planetype = GameObject.FindGameObjectWithTag( "EventObj").GetComponent<Game>().JudgePlaneType( Globe.Game_Rank_Data[ _temp_idx].m_UserPType);
			Color _temp_color = GameObject.FindGameObjectWithTag( "EventObj").GetComponent<Game>().GetPlaneTypeLabelColor( Globe.Game_Rank_Data[ _temp_idx].m_UserPType);
			m_RankLabelDic[ idx][3].GetComponent<UILabel>().text = _temp_Planetype;
			m_RankLabelDic[ idx][3].GetComponent<UILabel>().color = _temp_color;
			_temp_idx ++;
		}
	}

	// Use this for initialization
	void Start () {
		// The list is built once when the component starts.
		InitRank ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Asks Game to reload the rank data, then removes the cloned rows. Nothing here rebuilds the
	/// list, so InitRank must run again to show the new data.
	/// </summary>
	public void UpdateRank()
	{
		GameObject.FindGameObjectWithTag( "EventObj").GetComponent<Game>().UpdateLoadRankData();
		CleanRank ();
	}

	/// <summary>
	/// The dictionary is null until the first InitRank, so this returns without doing anything in
	/// that case.
	/// </summary>
	public void CleanRank()
	{
		if(m_RankLabelDic == null){
			return;
		}
		// Keys are contiguous from 1 to Count, so counting down from Count reaches every row.
		for( int idx = m_RankLabelDic.Count; idx > 0; idx --)
		{
			// Row 1 holds the scene templates. Destroying them would leave InitRank nothing to
			// clone from.
			if( idx != 1)
			{
				Destroy(m_RankLabelDic[ idx][0]);
				Destroy(m_RankLabelDic[ idx][1]);
				Destroy(m_RankLabelDic[ idx][2]);
				Destroy(m_RankLabelDic[ idx][3]);
				m_RankLabelDic[ idx].Clear();
			}
		}
		m_RankLabelDic.Clear ();
	}
}
