/*
 * Runs the first-time tutorial as phases that Start chooses from Globe's game state, guide plan
 * and new-player flag: a start-state phase that advances the plan, an upgrade-screen walkthrough,
 * and an in-flight lesson driven by m_Step. Each highlighted button is lifted onto the guide panel
 * while m_ParentObj remembers its old parent, and the next handler puts it back before lifting
 * another, so the handlers must fire in sequence. In flight, hint-button clicks and Update's
 * checks on the plane, spawned asteroids and energy share m_Step to move forward. Update bobs
 * m_Arrow around m_ArrowStartPos, which is reset whenever the arrow moves.
 */
using UnityEngine;
using System.Collections.Generic;

public class NoviceGuide : MonoBehaviour {
	public GameObject m_NoviceGuidePanel;
	public GameObject m_NoviceHintBtn;
	public GameObject m_HintLabel;
	public GameObject m_UpgradeBtn;
	public GameObject m_UgArmorEBtn;
	public GameObject m_UgArmorDBtn;
	public GameObject m_UgSaveBtn;
	public GameObject m_ConfirmUgBtn;
	public GameObject m_ConfirmUgSureBtn;
	public GameObject m_GoBackBtn;
	public GameObject m_StartGameBtn;
	public GameObject m_LeftControl;
	public GameObject m_RightControl;
	public GameObject m_FluctuationMoveControl;
	public GameObject m_BackGround;
	public GameObject m_ParentObj;
	public GameObject m_PauseBtn;
	public GameObject m_ContinueBtn;
	public GameObject m_SetBtn;
	public GameObject m_JoyStickBtn;
	public GameObject m_CloseSetBtn;
	public GameObject m_SkillBtn;
	public GameObject m_SkillJBtn;
	public GameObject m_SkillBtnN;
	public GameObject m_Asteroid;
	public GameObject m_Energy;
	public UpgradePlane m_UpgradePlane;
	/// <summary>
	/// Direction of the arrow's bob, +1 or -1, flipped in Update when the arrow passes 3 units on
	/// either side of m_ArrowStartPos.
	/// </summary>
	private int m_ArrowShake = 1;
	public GameObject m_Plane;
	/// <summary>
	/// Flight-lesson progress: Update advances it on plane movement and object checks,
	/// InputNoviceHintBtn advances it on clicks, and InputSetBtn sets it to 16.
	/// </summary>
	private int m_Step;
	private Vector3 m_PlanePos;
	public GameObject m_Arrow;
	private Vector3 m_ArrowStartPos;
	/// <summary>
	/// The three tutorial asteroids spawned at step 6; index 0 is the one directly in front of the
	/// plane, and entries are nulled as the lesson uses them up.
	/// </summary>
	private List<GameObject> m_AsteroidList;
	private GameObject m_InsEnergy;
	private bool m_NoviceGuidePlayIsOver;
	/// <summary>
	/// Selects horizontal instead of vertical arrow bobbing; it is set when the arrow points
	/// sideways at the settings button.
	/// </summary>
	private bool m_Rock;

	void Awake(){
	}

	void Start () {
		// 游戏刚启动
		if (Globe.Game_Sate == GameEnum.GAME_STATE_START && Globe.Game_Novice_Guide_Plan == 0) {
			// Plan 0 wires the hint button to InputNoviceHintBtn, whose plan-0 branch then moves
			// the guide on to plan 1.
			m_NoviceHintBtn.GetComponent<UIButton>().onClick.Add (new EventDelegate(()=>{this.InputNoviceHintBtn(m_NoviceHintBtn);}));
			m_Arrow.SetActive(false);
		}

		// 强化引导
		if (Globe.Game_Sate == GameEnum.GAME_STATE_START && Globe.Game_Novice_Guide_Plan == 1) {
			m_HintLabel.GetComponent<UILabel>().text = "下面学习一下如何升级飞船。";
			m_Arrow.transform.position = new Vector3(m_UpgradeBtn.transform.position.x, m_UpgradeBtn.transform.position.y + 0.3f, m_UpgradeBtn.transform.position.z);
			// A copy of the upgrade button is placed on the guide panel and the original is
			// hidden, so the highlighted button is the clone.
			InstanObj(m_UpgradeBtn, true, m_NoviceGuidePanel.transform);
			m_NoviceHintBtn.GetComponent<UIButton>().isEnabled = false;
		}

		// 方向模式引导
		if (Globe.Game_Sate == GameEnum.GAME_STATE_START && Globe.Game_Novice_Guide_Plan == 2) {
			m_HintLabel.GetComponent<UILabel>().text = "引导至此结束，请开始旅程吧！";
			m_NoviceHintBtn.GetComponent<UIButton>().onClick.Add (new EventDelegate(()=>{this.InputNoviceHintBtn(m_NoviceHintBtn);}));
			m_Arrow.SetActive(false);
		}
		
		// 开启第一次升级教程
		if (Globe.Game_Sate == GameEnum.GAME_STATE_UPGRADE && Globe.Game_Is_New_Player == 1) {
			// Remembers the armor button's parent so InputUgArmorEBtn can put it back;
			// deactivating around the reparent makes the button go through enable again under the
			// panel.
			m_ParentObj = m_UgArmorEBtn.transform.parent.gameObject;
			m_UgArmorEBtn.SetActive(false);
			m_UgArmorEBtn.transform.parent = m_NoviceGuidePanel.transform;
			m_UgArmorEBtn.SetActive(true);
			m_Arrow.transform.position = new Vector3(m_UgArmorEBtn.transform.position.x, m_UgArmorEBtn.transform.position.y + 0.3f, m_UgArmorEBtn.transform.position.z);
			m_ArrowStartPos = m_Arrow.transform.localPosition;
			// New players get 20 diamonds in both the stored and shown counts, and then the label
			// is refreshed.
			Globe.Game_Diamond_Count += 20;
			Globe.Game_Diamond_Count_Show += 20;
			transform.GetComponent<NGUIEvent>().UpdateDiamondCountShow();
		}

		// 开启第一次飞行教程
		if (Globe.Game_Sate == GameEnum.GAME_STATE_PLAY_START && Globe.Game_Is_New_Player == 1) {
			m_HintLabel.GetComponent<UILabel>().text = "首先熟悉一下方向模式的操作。";
			m_NoviceHintBtn.SetActive(false);
			m_NoviceHintBtn.GetComponent<UIButton>().onClick.Add (new EventDelegate(()=>{this.InputNoviceHintBtn(m_NoviceHintBtn);}));
			m_NoviceHintBtn.SetActive(true);
			m_PlanePos = m_Plane.transform.position;
			// m_ParentObj now holds the skill button's parent; InvokeSkillCallBack returns the
			// skill button there, and InputPauseBtn puts the pause button there.
			m_ParentObj = m_SkillBtn.transform.parent.gameObject;
			m_SkillBtn.SetActive(false);
			// All movement controls start disabled; the hint-button click at step 0 enables only
			// the left one.
			HitContorl();
		}
		// Recorded last so that every branch's arrow placement becomes the centre of the bob.
		m_ArrowStartPos = m_Arrow.transform.localPosition;
	}
	
	void Update () {
		// While the panel is hidden, both the arrow animation and all step checks stop.
		if (!m_NoviceGuidePanel.activeSelf) {
			return;
		}

		if (m_Rock == false) {
			// At 20 units per second, a frame at 60 fps moves the arrow about 0.33, so it crosses
			// the 6-unit band in roughly 18 frames.
			m_Arrow.transform.localPosition += new Vector3(0, m_ArrowShake * Time.deltaTime * 20, 0);
			if (m_Arrow.transform.localPosition.y >= m_ArrowStartPos.y + 3f) {
				m_ArrowShake = -1;
			} else if (m_Arrow.transform.localPosition.y <= m_ArrowStartPos.y - 3f) {
				m_ArrowShake = 1;
			}
		} else {
			m_Arrow.transform.localPosition += new Vector3(m_ArrowShake * Time.deltaTime * 20, 0, 0);
			if (m_Arrow.transform.localPosition.x >= m_ArrowStartPos.x + 3f) {
				m_ArrowShake = -1;
			} else if (m_Arrow.transform.localPosition.x <= m_ArrowStartPos.x - 3f) {
				m_ArrowShake = 1;
			}
		}

		if (m_Plane != null) {
			// Steps 0 to 3 advance only by plane position: x at or below -1.5, then x at or above
			// 1.5, then y at or above 0.8, then y at or below -0.6; each check requires the step
			// before it, which enforces the order.
			if (m_Plane.transform.position.x <= -1.5f && m_Step == 0) {
				m_Step = 1;
				m_HintLabel.GetComponent<UILabel>().text = "再来试试向右移动吧。";
				SetContorlEnabled(m_RightControl, true);
				m_Arrow.transform.position = new Vector3(m_SkillBtn.transform.position.x - 0.1f, m_SkillBtn.transform.position.y - 0.2f, m_SkillBtn.transform.position.z);
				m_ArrowStartPos = m_Arrow.transform.localPosition;
			}
			
			if (m_Plane.transform.position.x >= 1.5f && m_Step == 1) {
				m_Step = 2;
				m_HintLabel.GetComponent<UILabel>().text = "很好，现在试一试上下移动。点击“上下”按键进行移动。\u000B";
				SetContorlEnabled(m_FluctuationMoveControl, true);
				// The x is the skill button's x mirrored across zero, pointing at a control on the
				// side opposite the skill button.
				m_Arrow.transform.position = new Vector3(-m_SkillBtn.transform.position.x + 0.1f, m_SkillBtn.transform.position.y + 0.3f, m_SkillBtn.transform.position.z);
				m_ArrowStartPos = m_Arrow.transform.localPosition;
			}
			
			if (m_Plane.transform.position.y >= 0.8f && m_Step == 2) {
				m_Step = 3;
				m_HintLabel.GetComponent<UILabel>().text = "再次点击“上下”按键向下移动。";
			}
			
			if (m_Plane.transform.position.y <= -0.6f && m_Step == 3) {
				m_Arrow.SetActive(false);
				m_HintLabel.GetComponent<UILabel>().text = "危急时刻可以释放技能避免飞船的损毁。";
				m_Plane.GetComponent<PlaneControl>().StopMove();
				m_Plane.GetComponent<PlaneControl>().m_FluctuationMove = 0;
				// Step 4 is not used on this path: reaching the low point stops the plane and
				// jumps straight to step 5.
				m_Step = 5;
			}
			
			if (m_Step == 5) {
				// Lerp with t = deltaTime × 5 covers a share of the remaining gap each frame
				// (about 8% at 60 fps), so the plane eases back toward its starting position.
				m_Plane.transform.position = Vector3.Lerp(m_Plane.transform.position, m_PlanePos, Time.deltaTime * 5f);
				// Step 6 comes only once y is -0.65 or lower; the controls are disabled again
				// before the asteroid lesson.
				if (m_Plane.transform.position.y <= -0.65f) {
					HitContorl();
					m_Step = 6;
				}
			}

			if (m_Step == 8) {
				// The lead asteroid coming within 2 units in z triggers step 9, which freezes all
				// three asteroids through m_NoviceGuide and lifts the skill button onto the panel.
				if (m_AsteroidList[0].transform.position.z <= m_Plane.transform.position.z + 2f) {
					m_Step = 9;
					m_Arrow.transform.position = new Vector3(m_SkillBtn.transform.position.x, m_SkillBtn.transform.position.y + 0.3f, m_SkillBtn.transform.position.z);
					m_ArrowStartPos = m_Arrow.transform.localPosition;
					m_Arrow.SetActive(true);
					m_HintLabel.GetComponent<UILabel>().text = "危险！点击使用技能！";
					for (int i = 0; i < m_AsteroidList.Count; i ++) {
						m_AsteroidList[i].GetComponent<FlotageControl>().m_NoviceGuide = true;
					}
					m_SkillBtn.transform.parent = m_NoviceGuidePanel.transform;
					m_SkillBtn.SetActive(true);
				}
			}

			if (m_Step == 9) {
				// If the asteroid reaches collision range, the tutorial removes it itself and
				// moves on to step 10 without damage; one the skill destroyed moves on too.
				if (m_AsteroidList[0] == null || m_AsteroidList[0].transform.position.z <= m_Plane.transform.position.z + Globe.Game_Collision_Asteroid) {
					m_Step = 10;
					Destroy(m_AsteroidList[0]);
					m_AsteroidList[0] = null;
				}
			}

			// Entered after step 9 nulls index 0; the two side asteroids are released and then
			// dropped from the list, and the arrow moves to the hint button.
			if (m_AsteroidList != null && m_AsteroidList[0] == null && m_Step == 10) {
				m_AsteroidList[1].GetComponent<FlotageControl>().m_NoviceGuide = false;
				m_AsteroidList[2].GetComponent<FlotageControl>().m_NoviceGuide = false;
				m_Arrow.SetActive(false);
				m_HintLabel.GetComponent<UILabel>().text = "非常好，不过记住技能在一次飞行中只能使用3次。";
				m_Step = 11;
				m_AsteroidList[1] = null;
				m_AsteroidList[2] = null;
				m_Arrow.transform.position = new Vector3(m_NoviceHintBtn.transform.position.x, m_NoviceHintBtn.transform.position.y + 0.5f, m_NoviceHintBtn.transform.position.z);
				m_ArrowStartPos = m_Arrow.transform.localPosition;
			}

			// Unity's == reports a destroyed object as null, so this fires once the released
			// energy pickup has been destroyed; the 5 energy go to both the stored and shown
			// counts.
			if (m_InsEnergy == null && m_Step == 13) {
				m_Step = 14;
				Globe.Game_Energy_Count += 5;
				Globe.Game_Energy_Count_Show += 5;
				this.gameObject.GetComponent<NGUIEvent>().UpdateEnergyCountLabel();
			}
		}
	}

	void InputNoviceHintBtn(GameObject _btn) {
		m_NoviceGuidePanel.GetComponent<AudioSource>().Play();
		// 开启强化引导功能
		if (Globe.Game_Sate == GameEnum.GAME_STATE_START && Globe.Game_Novice_Guide_Plan == 0) {
			m_Arrow.SetActive(true);
			m_HintLabel.GetComponent<UILabel>().text = "让我们先开始游戏吧!";
			InstanObj(m_StartGameBtn, true, m_NoviceGuidePanel.transform);
			m_Arrow.transform.position = new Vector3(m_StartGameBtn.transform.position.x, m_StartGameBtn.transform.position.y + 0.3f, m_StartGameBtn.transform.position.z);
			m_ArrowStartPos = m_Arrow.transform.localPosition;
			// The plan becomes 1 in this branch, so the plan-2 check below cannot also run on the
			// same click.
			Globe.Game_Novice_Guide_Plan = 1;
		}

		// 方向模式引导
		if (Globe.Game_Sate == GameEnum.GAME_STATE_START && Globe.Game_Novice_Guide_Plan == 2) {
			// Hiding the panel stops Update, and clearing the new-player flag lets
			// CreateAsteroid.Start open spawning by itself.
			m_NoviceGuidePanel.SetActive(false);
			Globe.Game_Is_New_Player = 0;
		}
		
		// 飞行引导
		if (Globe.Game_Sate == GameEnum.GAME_STATE_PLAY_START || Globe.Game_Sate == GameEnum.GAME_STATE_PLAY_PAUSE) {
			// 左移引导
			if (m_Step == 0) {
				// This else-if chain handles one step per click; the click at step 0 only enables
				// the left control and leaves m_Step for Update to change, other steps advance in
				// Update, and step 15 waits for InputSetBtn.
				m_Arrow.SetActive(true);
				m_HintLabel.GetComponent<UILabel>().text = "按住“左”按键向左移动。";
				m_Arrow.transform.position = new Vector3(-m_SkillBtn.transform.position.x + 0.1f, m_SkillBtn.transform.position.y - 0.2f, m_SkillBtn.transform.position.z);
				m_ArrowStartPos = m_Arrow.transform.localPosition;
				SetContorlEnabled(m_LeftControl, true);
			}
			// 上下移动结束
			else if (m_Step == 4) {
				m_Arrow.SetActive(false);
				m_HintLabel.GetComponent<UILabel>().text = "危急时刻可以释放技能避免飞船的损毁。";
				m_Plane.GetComponent<PlaneControl>().StopMove();
				m_Plane.GetComponent<PlaneControl>().m_FluctuationMove = 0;
				m_Step = 5;
			}
			// 技能体验开始
			else if (m_Step == 6) {
				m_Step = 7;
				m_HintLabel.GetComponent<UILabel>().text = "来体验一下技能的威力吧！";
				// Three asteroids spawn 20 units ahead in z, at the plane's x and 4 units to each
				// side, frozen by m_NoviceGuide until the click at step 7 releases them.
				GameObject obj = Instantiate(m_Asteroid, new Vector3(m_Plane.transform.position.x, m_Plane.transform.position.y, m_Plane.transform.position.z + 20), Quaternion.identity) as GameObject;
				obj.GetComponent<FlotageControl>().m_NoviceGuide = true;

				GameObject obj2 = Instantiate(m_Asteroid, new Vector3(m_Plane.transform.position.x - 4, m_Plane.transform.position.y, m_Plane.transform.position.z + 20), Quaternion.identity) as GameObject;
				obj2.GetComponent<FlotageControl>().m_NoviceGuide = true;

				GameObject obj3 = Instantiate(m_Asteroid, new Vector3(m_Plane.transform.position.x + 4, m_Plane.transform.position.y, m_Plane.transform.position.z + 20), Quaternion.identity) as GameObject;
				obj3.GetComponent<FlotageControl>().m_NoviceGuide = true;
				m_AsteroidList = new List<GameObject>();
				m_AsteroidList.Add(obj);
				m_AsteroidList.Add(obj2);
				m_AsteroidList.Add(obj3);
			}
			// 技能体验结束
			else if (m_Step == 7) {
				for (int i = 0; i < m_AsteroidList.Count; i ++) {
					m_AsteroidList[i].GetComponent<FlotageControl>().m_NoviceGuide = false;
				}
				m_Step = 8;
			}
			// 技能引导结束
			else if (m_Step == 11) {
				m_HintLabel.GetComponent<UILabel>().text = "在飞行中还需要注意收集能量。能量可以用来解锁和升级飞船。";
				// The energy pickup spawns frozen 20 units ahead; the next click releases it, and
				// Update's step-13 check waits for it to be gone.
				GameObject obj = Instantiate(m_Energy, new Vector3(m_Plane.transform.position.x, m_Plane.transform.position.y, m_Plane.transform.position.z + 20), Quaternion.identity) as GameObject;
				obj.GetComponent<FlotageControl>().m_NoviceGuide = true;
				m_InsEnergy = obj;
				m_Step = 12;
			}
			else if (m_Step == 12) {
				m_InsEnergy.GetComponent<FlotageControl>().m_NoviceGuide = false;
				m_Step = 13;
			}
			// 能量收集完毕
			else if (m_Step == 14) {
				m_Step = 15;
				m_HintLabel.GetComponent<UILabel>().text = "游戏还提供了另一种“模拟摇杆”的操作模式。在设置页面可以进行切换。";
				m_Arrow.SetActive(true);
				m_Arrow.transform.position = new Vector3(m_PauseBtn.transform.position.x, m_PauseBtn.transform.position.y - 0.2f, m_PauseBtn.transform.position.z);
				// Quaternion (1,0,0,0) is a 180° turn about x, which flips the arrow so it points
				// up at the pause button from below.
				m_Arrow.transform.localRotation = new Quaternion(1, 0, 0, 0);
				m_ArrowStartPos = m_Arrow.transform.localPosition;
				m_PauseBtn.SetActive(false);
				m_PauseBtn.transform.parent = m_NoviceGuidePanel.transform;
				m_PauseBtn.SetActive(true);
			}
			else if (m_Step == 16) {
				m_HintLabel.GetComponent<UILabel>().text = "剩下的就交给你了！祝你取得好成绩！";
				m_SkillBtn.SetActive(false);
				// Toggling the skill button off and on makes it run its disable and enable again.
				m_SkillBtn.SetActive(true);
				m_Step = 17;
			}
			else if (m_Step == 17) {
				m_SetBtn.GetComponent<UIButton>().isEnabled = true;

				m_NoviceGuidePanel.SetActive(false);
				transform.GetComponent<NGUIEvent>().InputCloseSetSystemBtn();
				transform.GetComponent<NGUIEvent>().InputContinueBtn();
				// After this, InputSkillNBtn, InputPauseBtn and InputContinueBtn do nothing, so normal
				// play is not hijacked.
				m_NoviceGuidePlayIsOver = true;
			}
		}
	}
	
	public void InputUgArmorEBtn() {
		// This must follow the upgrade-state branch of Start, which stored the armor button's
		// parent in m_ParentObj; the next button's parent then replaces it.
		m_UgArmorEBtn.SetActive(false);
		m_UgArmorEBtn.transform.parent = m_ParentObj.transform;
		m_UgArmorEBtn.SetActive(true);
		m_ParentObj = null;
		
		m_ParentObj = m_UgArmorDBtn.transform.parent.gameObject;
		m_UgArmorDBtn.SetActive(false);
		m_UgArmorDBtn.transform.parent = m_NoviceGuidePanel.transform;
		m_UgArmorDBtn.SetActive(true);
		m_HintLabel.GetComponent<UILabel>().text = "也可以使用钻石来升级飞船。";
		m_Arrow.transform.position = new Vector3(m_UgArmorDBtn.transform.position.x, m_UgArmorDBtn.transform.position.y + 0.3f, m_UgArmorDBtn.transform.position.z);
		m_ArrowStartPos = m_Arrow.transform.localPosition;
	}
	
	public void InputUgArmorDBtn() {
		m_UgArmorDBtn.SetActive(false);
		m_UgArmorDBtn.transform.parent = m_ParentObj.transform;
		m_UgArmorDBtn.SetActive(true);
		m_ParentObj = null;

		m_ParentObj = m_UgSaveBtn.transform.parent.gameObject;
		m_UgSaveBtn.SetActive(false);
		m_UgSaveBtn.transform.parent = m_NoviceGuidePanel.transform;
		m_UgSaveBtn.SetActive(true);
		m_HintLabel.GetComponent<UILabel>().text = "升级好飞船后请别忘了保存。";
		// The flipped arrow points up from below the save button; InputSaveBtn restores the normal
		// rotation.
		m_Arrow.transform.localRotation = new Quaternion(1, 0, 0, 0);
		m_Arrow.transform.position = new Vector3(m_UgSaveBtn.transform.position.x, m_UgSaveBtn.transform.position.y - 0.3f, m_UgSaveBtn.transform.position.z);
		m_ArrowStartPos = m_Arrow.transform.localPosition;
	}

	public void InputSaveBtn() {
		m_UgSaveBtn.SetActive(false);
		m_UgSaveBtn.transform.parent = m_ParentObj.transform;
		m_UgSaveBtn.SetActive(true);
		m_ParentObj = null;
		
		m_ParentObj = m_ConfirmUgBtn.transform.parent.gameObject;
		m_ConfirmUgBtn.SetActive(false);
		m_ConfirmUgBtn.transform.parent = m_NoviceGuidePanel.transform;
		m_ConfirmUgBtn.SetActive(true);
		m_Arrow.transform.localRotation = Quaternion.identity;
		m_Arrow.transform.position = new Vector3(m_ConfirmUgBtn.transform.position.x - 0.1f, m_ConfirmUgBtn.transform.position.y + 0.3f, m_ConfirmUgBtn.transform.position.z);
		m_ArrowStartPos = m_Arrow.transform.localPosition;
	}

	public void InputConfirmUgBtn() {
		m_ConfirmUgBtn.SetActive(false);
		m_ConfirmUgBtn.transform.parent = m_ParentObj.transform;
		m_ConfirmUgBtn.SetActive(true);
		m_ParentObj = null;
		
		m_ParentObj = m_ConfirmUgSureBtn.transform.parent.gameObject;
		m_ConfirmUgSureBtn.SetActive(false);
		m_ConfirmUgSureBtn.transform.parent = m_NoviceGuidePanel.transform;
		m_ConfirmUgSureBtn.SetActive(true);
		m_Arrow.transform.localRotation = new Quaternion(1, 0, 0, 0);
		m_Arrow.transform.position = new Vector3(m_ConfirmUgSureBtn.transform.position.x, m_ConfirmUgSureBtn.transform.position.y - 0.3f, m_ConfirmUgSureBtn.transform.position.z);
		m_ArrowStartPos = m_Arrow.transform.localPosition;
	}

	public void InputConfirmUgSureBtn() {
		m_ConfirmUgSureBtn.SetActive(false);
		m_ConfirmUgSureBtn.transform.parent = m_ParentObj.transform;
		m_ConfirmUgSureBtn.SetActive(true);
		m_ParentObj = null;
		
		m_ParentObj = m_GoBackBtn.transform.parent.gameObject;
		m_GoBackBtn.SetActive(false);
		m_GoBackBtn.transform.parent = m_NoviceGuidePanel.transform;
		m_GoBackBtn.SetActive(true);
		m_HintLabel.GetComponent<UILabel>().text = "升级完成！";
		m_Arrow.transform.position = new Vector3(m_GoBackBtn.transform.position.x, m_GoBackBtn.transform.position.y - 0.3f, m_GoBackBtn.transform.position.z);
		m_ArrowStartPos = m_Arrow.transform.localPosition;
		
	}

	public void InputGoBackBtn() {
		// Plan 2 makes the next start-state Start show the closing message.
		Globe.Game_Novice_Guide_Plan = 2;
	}
	
	// 释放技能时，检测到碰撞点跳出流程
	public void InputSkillNBtn() {
		if (m_NoviceGuidePlayIsOver) {
			return;
		}

		// InvokeSkillCallBack disables the skill button and returns it to its old parent 2.01
		// seconds later.
		Invoke("InvokeSkillCallBack", 2.01f);
		if (m_AsteroidList.Count != 0) {
			for (int i = 0; i < m_AsteroidList.Count; i ++) {
				m_AsteroidList[i].GetComponent<FlotageControl>().m_NoviceGuide = false;
			}
		}
	}

	private void InvokeSkillCallBack() {
			m_SkillBtn.GetComponent<UIButton>().isEnabled = false;
			m_SkillBtn.transform.parent = m_ParentObj.transform;
	}

	// 暂停时，跳出流程
	public void InputPauseBtn() {
		if (m_NoviceGuidePlayIsOver) {
			return;
		}

		m_NoviceHintBtn.SetActive(false);
		m_BackGround.SetActive(false);
		m_Arrow.transform.position = new Vector3(m_SetBtn.transform.position.x - 0.3f, m_SetBtn.transform.position.y, m_SetBtn.transform.position.z);
		// Turned 270° and placed left of the settings button, the arrow points sideways, so m_Rock
		// switches Update to horizontal bobbing.
		m_Arrow.transform.Rotate(0, 0, 270);
		m_Rock = true;
		m_ArrowStartPos = m_Arrow.transform.localPosition;

		// The pause button goes under the parent recorded at flight start, and then m_ParentObj is
		// reused for the settings button.
		m_PauseBtn.transform.parent = m_ParentObj.transform;
		m_ParentObj = null;

		m_ParentObj = m_SetBtn.transform.parent.gameObject;
		m_SetBtn.SetActive(false);
		m_SetBtn.transform.parent = m_NoviceGuidePanel.transform;
		m_SetBtn.SetActive(true);
	}
	
	public void InputSetBtn() {
		m_Arrow.SetActive(false);
		m_SetBtn.SetActive(false);
		m_SetBtn.transform.parent = m_ParentObj.transform;
		m_SetBtn.SetActive(true);
		m_HintLabel.GetComponent<UILabel>().text = "请根据喜好来设置操作模式。";
		m_BackGround.SetActive(true);
		// Step 16 and the reshown hint button let the next click deliver the closing lines.
		m_Step = 16;
		m_NoviceHintBtn.SetActive(true);
	}

	public void InputContinueBtn() {
		if (m_NoviceGuidePlayIsOver) {
			return;
		}

		m_SetBtn.GetComponent<UIButton>().isEnabled = true;
		// Spawning is started here because CreateAsteroid.Start skips it while the new-player flag
		// is 1.
		GameObject.FindGameObjectWithTag("CreateAsteroid").GetComponent<CreateAsteroid>().OpenCreateAsteroid();
		m_NoviceGuidePanel.SetActive(false);
		transform.GetComponent<Game>().OpenScoring();
	}
	
	// 将_obj实例化到_parent上，设置隐藏_hide
	GameObject InstanObj(GameObject _obj, bool _hide, Transform _parent) {
		GameObject _ins = Instantiate(_obj) as GameObject;
		_ins.transform.parent = _parent;
		_ins.transform.localScale = new Vector3(1, 1, 1);
		// Assigning the parent keeps the world transform, so the scale is reset to 1 within the
		// panel and the clone is placed at the original's world position.
		_ins.transform.position = _obj.transform.position;
		_obj.SetActive(!_hide);
		return _ins;
	}

	// 开启关闭控制器
	void SetContorlEnabled(GameObject _Contorl, bool _Enabled) {
		_Contorl.GetComponent<EasyButton>().isActivated = _Enabled;
	}
	
	// 受击时的响应
	void HitContorl() {
		SetContorlEnabled(m_LeftControl, false);
		SetContorlEnabled(m_RightControl, false);
		SetContorlEnabled(m_FluctuationMoveControl, false);
	}
}
