/*
 * Prepares the selected ship's skill effect once in Start, hidden, and returns that same instance
 * from each Skill_* call after playing that skill's sound; PlaneControl shows and hides it.
 * PlayAudio plays any clip through a short-lived spawned audio object.
 */
using UnityEngine;

public class SkillControl : MonoBehaviour {

	public GameObject m_Shield;
	public GameObject m_EnergyGun;
	public GameObject m_Phantom;
	public GameObject m_BlackHole;
	/// <summary>
	/// Shared effect instance; it stays null for the PLANE_D case.
	/// </summary>
	private GameObject m_InstantiateObj;


	//技能音频
	public AudioClip[] m_SkillAudioClip;
	public GameObject m_SkillAudio;
	
	// Use this for initialization
	void Start () {
		m_InstantiateObj = null;
		// Compares list_currentIndex+1 with the GameEnum plane constants; the PLANE_D branch
		// creates nothing.
		switch ((Globe.list_currentIndex + 1)) {
			case GameEnum.PLANE_A:
				m_InstantiateObj = Instantiate(m_Shield, this.transform.position, Quaternion.identity) as GameObject;
				break;
			case GameEnum.PLANE_B:
				m_InstantiateObj = Instantiate(m_EnergyGun, this.transform.position, Quaternion.identity) as GameObject;
				break;
			case GameEnum.PLANE_C:
				m_InstantiateObj = Instantiate(m_Phantom, this.transform.position, Quaternion.identity) as GameObject;
				break;
			case GameEnum.PLANE_D:
				break;
			case GameEnum.PLANE_E:
				m_InstantiateObj = Instantiate(m_BlackHole, this.transform.position, Quaternion.identity) as GameObject;
				break;
		}

		if (m_InstantiateObj != null) {
			// Kept hidden until PlaneControl activates it during a skill.
			m_InstantiateObj.active = false;
		}
	}

	/// <summary>
	/// The Skill_* methods differ only in their clip index, 0 through 4.
	/// </summary>
	public GameObject Skill_Shield() {
		//技能音频
		PlayAudio(0);

		return m_InstantiateObj;
	}
	public GameObject Skill_EnergyGun() {
		//技能音频
		PlayAudio(1);
		
		return m_InstantiateObj;
	}
	public GameObject Skill_FlashMove() {
		//技能音频
		PlayAudio(2);
		
		return m_InstantiateObj;
	}
	public GameObject Skill_SlowDown() {
		//技能音频
		PlayAudio(3);
		
		return m_InstantiateObj;
	}
	public GameObject Skill_BlackHole() {
		//技能音频
		PlayAudio(4);
		
		return m_InstantiateObj;
	}

	public void PlayAudio(int _type) {
		GameObject audio = Instantiate(m_SkillAudio, new Vector3(0,0,0), Quaternion.identity) as GameObject;
		// _type indexes m_SkillAudioClip; the object is destroyed after 2 s, which cuts off longer
		// clips.
		audio.GetComponent<AudioSource>().clip = m_SkillAudioClip[_type];
		audio.GetComponent<AudioSource>().Play();
		Destroy(audio, 2);
	}
}
