/*
 * Drives the player's ship each frame. Update keeps it inside a box around its start position,
 * checks energy blocks and asteroids by distance to tagged objects, and runs the selected ship's
 * skill while m_ReleaseSkill is set. The ship type comes from Globe.Game_Plane_Data_List at
 * Globe.list_currentIndex, which Start settles before any lookup. Speed and armor come from
 * Game.GetPlaneVData. ReleaseSkill and InvokeSkillCallBack bracket a skill, showing and hiding the
 * effect object held by SkillControl. Armor lives in Globe.Game_Plane_Own_Armor: hits lower it,
 * the periodic self-heal raises it, and zero hands control to Game, while PlaneRecover clears the
 * field and restores the start pose.
 */
using UnityEngine;

public class PlaneControl : MonoBehaviour {

	[HideInInspector]
	public bool m_Debug 					= false;

	//是否开启释放技能
	[HideInInspector]
	public bool m_ReleaseSkill 				= false;

	//视角缩放
	public CameraControl m_CameraControl;
	/// <summary>
	/// Half-size of the movement box: x may range over start ±this, y from start up to start+this,
	/// e.g. a start of (0,0) with 1.5 gives x in [-1.5,1.5] and y in [0,1.5].
	/// </summary>
	public float m_PlanePosLimitLength 		= 1.5f;
	/// <summary>
	/// Ship models indexed by Globe.list_currentIndex; Start activates only the selected one.
	/// </summary>
	public GameObject[] m_PlaneObj;
	public GameObject m_Explosions;
	/// <summary>
	/// Particle systems faded together with the ship: entries 0 and 1 during the blink move, 2 and
	/// 3 during cloak.
	/// </summary>
	public GameObject[] m_PCDBlow;

	//运动方向
	private int m_AroundMove 				= 0;
	/// <summary>
	/// Vertical direction in button mode: 1 up, -1 down, 0 still; PlaneMove keeps applying it until
	/// the box edge.
	/// </summary>
	public int m_FluctuationMove 			= 0;
	/// <summary>
	/// Negated vertical direction captured on the first joystick input; the next vertical Move
	/// applies it instead of toggling, then clears it back to 0.
	/// </summary>
	private int m_RecordCurveFState			= 0;

	/// <summary>
	/// Index 0 is min x, 1 max x, 2 min y, 3 max y.
	/// </summary>
	private float[] m_MovePlanePosLimit;
	private float m_moveSpeed;

	/// <summary>
	/// Effect object returned by SkillControl; it follows the ship each frame and is shown only
	/// while a skill runs.
	/// </summary>
	private GameObject m_SkillIteObj;
	private bool m_IsImmune					= false;
	/// <summary>
	/// While true, Update skips asteroid collision entirely.
	/// </summary>
	private bool m_IsCloak					= false;
	/// <summary>
	/// Set by the PLANE_C skill and cleared one second after that skill ends, so asteroid checks
	/// stay off through that window.
	/// </summary>
	private bool m_IsFlashMove				= false;

	//记录碰撞吸收能量状态
	private bool m_EnergyAbsorbing			= false;

	//闪烁移动
	private int m_FlashMoveState 			= 0;

	[HideInInspector]
	private float m_DetectionRhyDistance	= 0f;
	[HideInInspector]
	public float m_MaxDetectionRhyDistance	= 70f;

	/// <summary>
	/// Energy value of the last block marked absorbed, added by CollisionEnergyDispose.
	/// </summary>
	private int m_EnergyAbsorbAddCounts		= 0;
	/// <summary>
	/// Start pose, restored by PlaneRecover.
	/// </summary>
	private Vector3 m_PlanePos;
	private Quaternion m_PlaneRotate;

	/// <summary>
	/// Armor seen at the previous self-heal tick; -1 means nothing recorded yet.
	/// </summary>
	private float m_RecordArmorV			= -1;

	private float m_LogSkillCDTime			= 0f;

	// Use this for initialization
	void Awake () {
		// Update only runs its logic in this state or GAME_STATE_START.
		Globe.Game_Sate = GameEnum.GAME_STATE_PLAY_START;
	}
	void Start () {
		// A negative index falls back to the first ship, for the model and for every later lookup
		// into Game_Plane_Data_List.
		if (Globe.list_currentIndex >= 0) {
			m_PlaneObj[Globe.list_currentIndex].SetActive(true);
		} else {
			m_PlaneObj[0].SetActive(true);
			Globe.list_currentIndex = 0;
		}

		//限制飞行器移动距离
		m_PlanePos = transform.position;
		m_PlaneRotate = transform.rotation;
		// Limits are taken once from the start position, so the box does not follow later moves.
		m_MovePlanePosLimit = new float[4];
		m_MovePlanePosLimit[0] = transform.position.x - m_PlanePosLimitLength;
		m_MovePlanePosLimit[1] = transform.position.x + m_PlanePosLimitLength;
		
		// The start height is the floor, so the ship can only rise above it.
		m_MovePlanePosLimit[2] = transform.position.y;
		m_MovePlanePosLimit[3] = transform.position.y + m_PlanePosLimitLength;
		

		// The Game component on the EventObj-tagged object supplies per-level ship values; the
		// same lookup is repeated throughout this class.
		Game mGame = GameObject.FindGameObjectWithTag("EventObj").GetComponent<Game>();

		PlaneData mPlaneData = Globe.Game_Plane_Data_List[Globe.list_currentIndex];
		// The speed stat maps linearly to movement speed: 8 gives 2 units/s, and each point adds
		// 0.2, e.g. 13 gives (13-8)*0.2+2 = 3.
		float speedF	= mGame.GetPlaneVData(Globe.list_currentIndex, GameEnum.PLANE_DATA_TYPE_SPEED, mPlaneData.m_SpeedLevel);
		
		//速度处理
		m_moveSpeed = (speedF - 8.0f) * 0.2f + 2.0f;
		//装甲处理
		Globe.Game_Plane_Own_Armor = mGame.GetPlaneVData(Globe.list_currentIndex, GameEnum.PLANE_DATA_TYPE_ARMOR, mPlaneData.m_ArmorLevel);
		// Armor starts at the full value for the ship's armor level, so the slider is refreshed to
		// match.
		GameObject.FindGameObjectWithTag("EventObj").GetComponent<NGUIEvent>().UpdateArmorSlider();

		//装甲自修复技能
		if (Globe.Game_Plane_Data_List[Globe.list_currentIndex].m_ID == GameEnum.PLANE_E) {
			float t = Globe.Game_Plane_E_Self_Heal_Time;
			// Only PLANE_E heals; the first tick comes after one full interval.
			InvokeRepeating("OpenPlaneSelfHeal", t, t);
		}

		// Resets the per-run tally of gained energy.
		Globe.Game_Energy_Count_Dataeye_Gain = 0;
	}
	
	// Update is called once per frame
	void Update () {
		// In any other game state the frame does nothing, including movement.
		if (Globe.Game_Sate != GameEnum.GAME_STATE_PLAY_START && Globe.Game_Sate != GameEnum.GAME_STATE_START) {
			return;
		}

		//飞机移动
		PlaneMove();

		// Debug mode moves the ship but skips every collision and skill check.
		if (m_Debug) {
			return;
		}

		//检测碰撞的能量块
		bool isEnergyD = CollisionDetection("Energy", Globe.Game_Collision_Energy, true, transform.position, true, false);
		if (isEnergyD && !m_EnergyAbsorbing) {
			m_EnergyAbsorbing = true;
			CollisionEnergyDispose();
		}

		UpdateSkillIteObjT();
		//主机技能2检测
		if (m_ReleaseSkill && Globe.Game_Plane_Data_List[Globe.list_currentIndex].m_ID == GameEnum.PLANE_B) {
			// PLANE_B skill: a forward ray destroys asteroids ahead.
			PhysicsCollision();
		}

		//监测是否需要闪烁移动
		if (m_ReleaseSkill && Globe.Game_Plane_Data_List[Globe.list_currentIndex].m_ID == GameEnum.PLANE_C) {
			// During the PLANE_C skill a wider probe only arms the blink; hits return before any
			// damage because the skill flag is set.
			DetectionNeedFlashMove();
		
			//装甲自修复技能
		} else if (m_ReleaseSkill && Globe.Game_Plane_Data_List[Globe.list_currentIndex].m_ID == GameEnum.PLANE_E) {

		} else {
			//识别障碍物
			if(!m_IsCloak && !m_IsFlashMove && AsteroidImpact(Globe.Game_Collision_Asteroid, true, transform.position)) {
				// Reached when no PLANE_C or PLANE_E skill is active and the ship is neither
				// cloaked nor in the post-blink window; during the PLANE_E skill no asteroid
				// checks run.
				CollisionAsteroidDispose();
			}
		}

		//主机3闪烁移动
		if (m_FlashMoveState != 0 && Globe.Game_Plane_Data_List[Globe.list_currentIndex].m_ID == GameEnum.PLANE_C) {
			// Advances the fade animation one step per frame while state is 1 or 2.
			OpenFlashMove();
		}
	}

	/**
	 *	飞机移动
	 *	1:左右
	 *  2:上下
	 */
	public void Move(int _Direction, int _Move = 0) {
		// Direction 1 sets the horizontal input to _Move (-1, 0 or 1); direction 2 ignores _Move.
		if (_Direction == 1) {
			m_AroundMove = _Move;
		} else if (_Direction == 2) {
			// Toggles vertical motion, e.g. 0 or -1 becomes 1 and 1 becomes -1, unless a
			// joystick-captured direction is pending.
			if (m_RecordCurveFState == 0) {
				m_FluctuationMove = (m_FluctuationMove == 1) ? -1 : 1;
			} else {
				m_FluctuationMove = m_RecordCurveFState;
				m_RecordCurveFState = 0;
			}
		}
	}
	//停止移动
	public void StopMove() {
		// Clears only horizontal motion; vertical drift continues.
		m_AroundMove = 0;
	}
	public void StopLeftMove() {
		// Leaves a rightward move running, so releasing left while right is held does not cancel
		// it.
		if (m_AroundMove != 1) {
			StopMove();
		}
	}
	public void StopRightMove() {
		// Mirror of StopLeftMove: a leftward move keeps running.
		if (m_AroundMove != -1) {
			StopMove();
		}
	}

	/**
	 * 飞机移动逻辑
	 */
	private void PlaneMove () {
		if (m_AroundMove != 0) {
			if (m_AroundMove < 0) {
				if(this.transform.position.x >= m_MovePlanePosLimit[0]) {
					this.transform.Translate(Vector3.right * Time.deltaTime * m_moveSpeed * m_AroundMove, Space.World);
					// rotation.z is the quaternion component, so ±0.4 caps the roll near 47
					// degrees; each frame rotates by z-1 degrees about z.
					if(this.transform.rotation.z > -0.4f) {
						this.transform.Rotate(new Vector3(0,0,transform.rotation.z - 1.0f));
					}
				}
			} else if(m_AroundMove > 0) {
				if(this.transform.position.x <= m_MovePlanePosLimit[1]) {
					this.transform.Translate(Vector3.right * Time.deltaTime * m_moveSpeed * m_AroundMove, Space.World);
					if(this.transform.rotation.z < 0.4f) {
						this.transform.Rotate(new Vector3(0,0,transform.rotation.z + 1.0f));
					}
				}
			}
		} else {
			// With no horizontal input, the roll eases back to level by a deltaTime fraction each
			// frame.
			if(this.transform.rotation.z != 0) {
				this.transform.rotation = Quaternion.Slerp(this.transform.rotation, Quaternion.Euler(new Vector3(0,0,0)), Time.deltaTime);
			}
		}

		// Automatic vertical drift applies only in button mode; joystick mode moves vertically in
		// OnJoystickMove.
		if(Globe.JoyStickState == 0) {
			if(m_FluctuationMove > 0) {
				if(this.transform.position.y <= m_MovePlanePosLimit[3]) {
					this.transform.Translate(Vector3.up * Time.deltaTime * m_moveSpeed * m_FluctuationMove, Space.World);
				}
			} else if(m_FluctuationMove < 0) {
				if(this.transform.position.y >= m_MovePlanePosLimit[2]) {
					this.transform.Translate(Vector3.up * Time.deltaTime * m_moveSpeed * m_FluctuationMove, Space.World);
				}
			}
		}
	}

	/*
	 * joystick 移动结束后回调
	 */
	public void OnJoystickMoveEnd() {
		// Releasing the joystick stops horizontal motion only.
		StopMove();
	}

	/**
	 * joystick 移动回调
	 */
	public void OnJoystickMove(float _joyPositionX, float _joyPositionY) {
		// Captured once per joystick session, so the value reflects the direction before the
		// joystick took over.
		if (m_RecordCurveFState == 0) {
			m_RecordCurveFState = -m_FluctuationMove;
		}
		if (_joyPositionY != 0 || _joyPositionX != 0) {
			if (_joyPositionY > 0) {
				// The top bound allows 0.1 of slack in joystick mode.
				if (this.transform.position.y <= m_MovePlanePosLimit[3] + 0.1) {
					this.transform.Translate(Vector3.up * Time.deltaTime * m_moveSpeed, Space.World);
				}
			}
			if (_joyPositionY < 0) {
				if (this.transform.position.y >= m_MovePlanePosLimit[2]) {
					this.transform.Translate(Vector3.down * Time.deltaTime * m_moveSpeed, Space.World);
				}
			}
			// Input magnitude is ignored: any nonzero axis moves at full speed. The roll applies
			// even when the ship is at the x limit.
			if (_joyPositionX > 0) {
				if(this.transform.position.x <= m_MovePlanePosLimit[1]) {
					this.transform.Translate(Vector3.right * Time.deltaTime * m_moveSpeed, Space.World);
				}
				if(this.transform.rotation.z < 0.4f) {
					this.transform.Rotate(new Vector3(0,0,transform.rotation.z + 1.0f));
				}
			}
			if (_joyPositionX < 0) {
				if(this.transform.position.x >= m_MovePlanePosLimit[0]) {
					this.transform.Translate(-Vector3.right * Time.deltaTime * m_moveSpeed, Space.World);
				}
				if(this.transform.rotation.z > -0.4f) {
					this.transform.Rotate(new Vector3(0,0,transform.rotation.z - 1.0f));
				}
			}
		}
	}

	/**
	 * 识别碰撞
	 */
	bool CollisionDetection(string name, float distanceParam, bool destroy, Vector3 _DetectionPos, bool _CreateExplosion, bool _PlayPastAudio = false) {
		// Treats any object with this tag inside the radius as a hit and returns on the first one,
		// so each call handles at most one object.
		GameObject[] enermys = GameObject.FindGameObjectsWithTag(name);
		foreach (GameObject enemy in enermys) {
			//放大镜处理
			float scale = enemy.transform.localScale.x;
			// The radius scales with the object's x scale: len = distanceParam*scale, e.g. 1.0 at
			// scale 1.5 gives 1.5.
			float len = distanceParam + distanceParam * (scale - 1);

			//声音识别
			float distance2 = Vector3.Distance(enemy.transform.position, _DetectionPos);
			// An AsteroidA within len+1 plays its pass-by sound, even when there is no hit.
			if (distance2 <= len + 1 && enemy.tag == "AsteroidA") {
				enemy.GetComponent<FlotageControl>().PlayPastAudio();
			}

			float distance = Vector3.Distance(enemy.transform.position, _DetectionPos);
			if (distance < len) {
				//不是能量块的处理
				if (!enemy.GetComponent<FlotageControl>().m_IsEnergy) {
					// The explosion appears before the immunity and skill checks, so it shows even
					// when no damage follows.
					if (_CreateExplosion) {
						//爆炸
						GameObject explosion = Instantiate(m_Explosions, enemy.transform.position,enemy.transform.rotation) as GameObject;
						Destroy(explosion, 2.0f);
					}

					//装甲是否被破坏
					if (m_IsImmune) {
						return true;
					}
					//不是炸弹和黑洞技能
					if (m_ReleaseSkill && Globe.Game_Plane_Data_List[Globe.list_currentIndex].m_ID != GameEnum.PLANE_D) {
						return true;
					}

					//防护盾体
					float v = GameObject.FindGameObjectWithTag("EventObj").GetComponent<Game>().GetPlaneVData(Globe.list_currentIndex, GameEnum.PLANE_DATA_TYPE_PSKILL, Globe.Game_Plane_Data_List[Globe.list_currentIndex].m_PSkillLevel);
					Globe.Game_Plane_Own_Armor -= (Globe.Game_Plane_Data_List[Globe.list_currentIndex].m_ID == GameEnum.PLANE_A) ? enemy.GetComponent<FlotageControl>().m_AsteroidData.m_SunderArmorV * (1.0f - v) : enemy.GetComponent<FlotageControl>().m_AsteroidData.m_SunderArmorV;
					m_CameraControl.CameraRock();

					// Destroying the asteroid keeps it from hitting again on the next frame.
					if (destroy) {
						Destroy(enemy);
					}
				} else {
					// An energy block is marked absorbed once and its value recorded; the block
					// itself is not destroyed here.
					if (destroy) {
						if (!enemy.GetComponent<FlotageControl>().m_EnergyAbsorb) {
							m_EnergyAbsorbing = false;
							enemy.GetComponent<FlotageControl>().m_EnergyAbsorb = true;
							m_EnergyAbsorbAddCounts = enemy.GetComponent<FlotageControl>().m_EnergyAddCount;
						}
					}
				}

				// Also true for energy blocks already absorbed, which Update tells apart through
				// m_EnergyAbsorbing.
				return true;
			}
		}

		return false;
	}
	//行星碰撞后的处理
	private void CollisionAsteroidDispose() {
		// Checks the same cases where CollisionDetection deducted armor: no skill, or PLANE_D's
		// slow-down.
		if (!m_ReleaseSkill || Globe.Game_Plane_Data_List[Globe.list_currentIndex].m_ID == GameEnum.PLANE_D) {
			GameObject.FindGameObjectWithTag("EventObj").GetComponent<NGUIEvent>().UpdateArmorSlider();
			if (Globe.Game_Plane_Own_Armor <= 0) {
				GameObject explosion = Instantiate(m_Explosions, transform.position,transform.rotation) as GameObject;
				Destroy(explosion, 2.0f);
				
				// Hidden rather than destroyed; PlaneRecover reactivates the ship.
				this.transform.gameObject.active = false;

				// New players always get game over; others wait for recovery while
				// Game_Recover_Count is above 0.
				if (Globe.Game_Is_New_Player == 1) {
					GameObject.FindGameObjectWithTag("EventObj").GetComponent<Game>().GameOver();
				} else if (Globe.Game_Recover_Count > 0) {
					GameObject.FindGameObjectWithTag("EventObj").GetComponent<Game>().GameWaitRecover();
				} else {
					GameObject.FindGameObjectWithTag("EventObj").GetComponent<Game>().GameOver();
				}
			}
		}
	}	
	//能量块碰撞后的处理
	private void CollisionEnergyDispose() {
		Globe.Game_Energy_Count += m_EnergyAbsorbAddCounts;
		Globe.Game_Energy_Count_Show += m_EnergyAbsorbAddCounts;
		Globe.Game_Energy_Count_Dataeye_Gain += m_EnergyAbsorbAddCounts;

		//主机吸收技能的处理
		if (Globe.Game_Plane_Data_List[Globe.list_currentIndex].m_ID == GameEnum.PLANE_B) {
			float d = GameObject.FindGameObjectWithTag("EventObj").GetComponent<Game>().GetPlaneVData(Globe.list_currentIndex, GameEnum.PLANE_DATA_TYPE_PSKILL, Globe.Game_Plane_Data_List[Globe.list_currentIndex].m_PSkillLevel);
			// PLANE_B bonus is value*d truncated, but at least 1, e.g. 7*0.3 = 2.1 gives 2 and
			// 2*0.3 = 0.6 gives 1.
			float a = m_EnergyAbsorbAddCounts * d;
			int b	= (a < 1) ? 1 : (int)(m_EnergyAbsorbAddCounts * d);
			Globe.Game_Energy_Count += b;
			Globe.Game_Energy_Count_Show += b;
			Globe.Game_Energy_Count_Dataeye_Gain += b;
		}
		GameObject.FindGameObjectWithTag("EventObj").GetComponent<NGUIEvent>().UpdateEnergyCountLabel();
	}

	/**
	 * 技能处理
	 */
	public void ReleaseSkill() {
		// Read by Update and CollisionDetection until InvokeSkillCallBack clears it.
		m_ReleaseSkill = true;

		if (Globe.Game_Is_New_Player == 1) {
			GameObject.FindGameObjectWithTag("EventObj").GetComponent<NoviceGuide>().InputSkillNBtn();
		}
		// The child named SkillObj carries the SkillControl that owns the effect object.
		SkillControl sc = transform.FindChild("SkillObj").GetComponent<SkillControl>();

		switch(Globe.Game_Plane_Data_List[Globe.list_currentIndex].m_ID) {
			case GameEnum.PLANE_A:
				m_SkillIteObj = sc.Skill_Shield();
				break;
			case GameEnum.PLANE_B:
				m_SkillIteObj = sc.Skill_EnergyGun();
				break;
			case GameEnum.PLANE_C:
				m_SkillIteObj = sc.Skill_FlashMove();
				m_IsFlashMove = true;
				break;
			case GameEnum.PLANE_D:
				SlowDownAsteroidSpeed();
				m_SkillIteObj = sc.Skill_SlowDown();
				break;
			case GameEnum.PLANE_E:
				OpenBlackHole();
				m_SkillIteObj = sc.Skill_BlackHole();
				break;
		}

		// Shown only when SkillControl returned an object.
		if (m_SkillIteObj) {
			m_SkillIteObj.active = true;
		}
	}
	public void InvokeSkillCallBack() {
		// Re-enables the skill button only while skill uses remain above Game_Crypt and play is
		// running; the button tag depends on the control mode.
		if (Globe.Game_Skill_Count > Globe.Game_Crypt && Globe.Game_Sate == GameEnum.GAME_STATE_PLAY_START) {
			if (Globe.JoyStickState == 0) {
				GameObject.FindGameObjectWithTag("SkillButton").GetComponent<UIButton>().isEnabled = true;
			} else {
				GameObject.FindGameObjectWithTag("SkillButtonJ").GetComponent<UIButton>().isEnabled = true;
			}
		}

		m_ReleaseSkill = false;

		switch(Globe.Game_Plane_Data_List[Globe.list_currentIndex].m_ID) {
			case GameEnum.PLANE_A:
				break;
			case GameEnum.PLANE_B:
				m_DetectionRhyDistance = 0;
				break;
			case GameEnum.PLANE_C:
				// PLANE_C stays collision-free for one more second after the skill ends.
				InvokeRepeating("InFlashMoveArrived", 1.0f, 1.0f);
				break;
			case GameEnum.PLANE_D:
				RegainAsteroidSpeed();
				break;
			case GameEnum.PLANE_E:
				CloseBlackHole();
				break;
		}
		
		if (m_SkillIteObj) {
			m_SkillIteObj.active = false;
		}
	}
	//物体坐标同步
	private void UpdateSkillIteObjT() {
		if (m_SkillIteObj != null) {
			m_SkillIteObj.transform.position = transform.position;
			m_SkillIteObj.transform.rotation = transform.rotation;
		}
	}
	//碰撞到指定物体
	private void PhysicsCollision() {
		if (m_DetectionRhyDistance < m_MaxDetectionRhyDistance) {
			// The ray grows by a quarter of the maximum per second, e.g. 70 gives 17.5 units/s,
			// reaching full length in about 4 s.
			m_DetectionRhyDistance += m_MaxDetectionRhyDistance / 4 * Time.deltaTime;
		}
		RaycastHit hit;
		// Only the first collider on the forward ray is tested, so a non-asteroid in front blocks
		// the shot.
		if(Physics.Raycast(transform.position, transform.forward, out hit, m_DetectionRhyDistance)) {
			if (hit.collider.gameObject.tag == "AsteroidA" || hit.collider.gameObject.tag == "AsteroidB" || hit.collider.gameObject.tag == "AsteroidC") {
				GameObject explosion = Instantiate(m_Explosions, hit.collider.gameObject.transform.position,hit.collider.gameObject.transform.rotation) as GameObject;
				Destroy(explosion, 2.0f);
				Destroy(hit.collider.gameObject);
			}
		} 
	}

	//主机3飞行取消免疫
	private void InFlashMoveArrived() {
		m_IsFlashMove = false;
		// Cancelled on the first call, so it runs once per skill end.
		CancelInvoke("InFlashMoveArrived");
	}

	/**
	 *  闪烁移动
	 */
	private void DetectionNeedFlashMove() {
		// The probe is 0.5 wider than the normal hit radius, so the blink starts before contact.
		if (AsteroidImpact(Globe.Game_Collision_Asteroid + 0.5f, false, transform.position)) {
			m_FlashMoveState = 1;
		}
	}
	/// <summary>
	/// Alpha steps 0.1 per frame, so fading out and back in take about ten frames each, with the
	/// jump between them.
	/// </summary>
	private void OpenFlashMove() {
		switch (m_FlashMoveState) {
			case 0:
				return;
			case 1:
				// The model is found by its PlaneC tag each frame.
				float _a = GameObject.FindGameObjectWithTag("PlaneC").renderer.material.color.a;

				if (_a > 0.01f) {
					_a -= 0.1f;
					GameObject.FindGameObjectWithTag("PlaneC").renderer.material.color = new Color (1.0f, 1.0f, 1.0f, _a);
					m_PCDBlow[0].GetComponent<ParticleSystem>().startColor = new Color (1.0f, 1.0f, 1.0f, _a);
					m_PCDBlow[1].GetComponent<ParticleSystem>().startColor = new Color (1.0f, 1.0f, 1.0f, _a);
				} else {
					// Once nearly invisible, the ship picks a new spot.
					PlaneFlashMoveDisPose();
				}
				break;
			case 2:
				float _b = GameObject.FindGameObjectWithTag("PlaneC").renderer.material.color.a;
				if (_b < 0.99f) {
					_b += 0.1f;
					GameObject.FindGameObjectWithTag("PlaneC").renderer.material.color = new Color (1.0f, 1.0f, 1.0f, _b);
					m_PCDBlow[0].GetComponent<ParticleSystem>().startColor = new Color (1.0f, 1.0f, 1.0f, _b);
					m_PCDBlow[1].GetComponent<ParticleSystem>().startColor = new Color (1.0f, 1.0f, 1.0f, _b);
				} else {
					m_FlashMoveState = 0;
				}
				break;
		}
	}
	private void PlaneFlashMoveDisPose() {
		// Scans the movement box on a 0.1 grid for points clear of asteroids at the wider radius,
		// e.g. a 3 by 1.5 box gives about 30×15 = 450 candidates.
		System.Collections.Generic.List<Vector3> _mList = new System.Collections.Generic.List<Vector3>();
		Vector3 _mPos = new Vector3(0, 0, transform.position.z);
		for (float _px = m_MovePlanePosLimit[0]; _px < m_MovePlanePosLimit[1]; _px += 0.1f) {
			for (float _py = m_MovePlanePosLimit[2]; _py < m_MovePlanePosLimit[3]; _py += 0.1f) {
				_mPos.x = _px;
				_mPos.y = _py;

				if (!AsteroidImpact(Globe.Game_Collision_Asteroid + 0.5f, false, _mPos)) {
					_mList.Add(_mPos);
				}
			}
		}

		int _mCount = _mList.Count;
		// The int Random.Range excludes its upper bound, so any free point can be picked. With no
		// free point the ship stays where it is.
		int _mIndex = Random.Range(0, _mCount);
		PlaneFlashMove(_mCount > 0 ? _mList[_mIndex] : transform.position);

		_mList.Clear();
	}
	/// <summary>
	/// State 2 starts the fade-in, and clip 2, the blink sound, plays.
	/// </summary>
	private void PlaneFlashMove(Vector3 _pos) {
		transform.position = _pos;
		m_FlashMoveState = 2;
		//音频
		transform.FindChild("SkillObj").GetComponent<SkillControl>().PlayAudio(2);
	}

	/*
	 *  行星冲撞物体检测
	 */
	private bool AsteroidImpact(float _distance, bool _CreateExplosion, Vector3 _DetectionPos) {
		// Each group is checked as its own statement, so all three run even when an earlier one
		// hits.
		bool a = CollisionDetection("AsteroidA", _distance, true, _DetectionPos, _CreateExplosion, false);
		bool b = CollisionDetection("AsteroidB", _distance, true, _DetectionPos, _CreateExplosion, false);
		bool c = CollisionDetection("AsteroidC", _distance, true, _DetectionPos, _CreateExplosion, false);
		if (a || b || c) {
			return true;
		}

		return false;
	}
	/**
	 *  减慢行星速度
	 */
	private void SlowDownAsteroidSpeed() {
		CreateAsteroid mCreateAsteroid = GameObject.FindGameObjectWithTag("CreateAsteroid").GetComponent<CreateAsteroid>();
		// Asteroids stay slowed for as long as the PLANE_D skill is active.
		mCreateAsteroid.ChangeSpeed(true, Globe.Game_Asteroid_Slow_Down_Speed);
	}
	private void RegainAsteroidSpeed() {
		// Passing false with -1 restores the normal asteroid speed.
		GameObject.FindGameObjectWithTag("CreateAsteroid").GetComponent<CreateAsteroid>().ChangeSpeed(false, -1);
	}
	//飞机进入隐身模式
	private void PlaneCloak(bool _Cloak) {
		// Cloaked, the ship drops to alpha 0.4 and its trails to 0.1; uncloaked, both return to 1.
		float _af = (_Cloak) ? 0.4f : 1.0f;
		float _a = (_Cloak) ? 0.1f : 1.0f;
		GameObject.FindGameObjectWithTag("PlaneD").renderer.material.color = new Color (1.0f, 1.0f, 1.0f, _af);
		m_PCDBlow[2].GetComponent<ParticleSystem>().startColor = new Color (1.0f, 1.0f, 1.0f, _a);
		m_PCDBlow[3].GetComponent<ParticleSystem>().startColor = new Color (1.0f, 1.0f, 1.0f, _a);

		GameObject.FindGameObjectWithTag("EventObj").GetComponent<NGUIEvent>().PlaneDCloakState(_Cloak);
	}
	/// <summary>
	/// Sets the flag that gates collision in Update, then updates the visuals and the UI.
	/// </summary>
	public void PlaneCloakState(bool state) {
		m_IsCloak = state;
		PlaneCloak(state);
	}

	//打开黑洞效果
	private void OpenBlackHole() {
		// Stays set for the whole PLANE_E skill and is cleared by CloseBlackHole.
		GameObject.FindGameObjectWithTag("CreateAsteroid").GetComponent<CreateAsteroid>().m_NeedChangeDirection = true;
	}
	//关闭黑洞效果
	private void CloseBlackHole() {
		GameObject.FindGameObjectWithTag("CreateAsteroid").GetComponent<CreateAsteroid>().m_NeedChangeDirection = false;
	}

	//飞机自动修复装甲技能
	private void OpenPlaneSelfHeal() {
		// Ticks outside PLAY_START do nothing and leave the record unchanged.
		if (Globe.Game_Sate != GameEnum.GAME_STATE_PLAY_START) {
			return;
		}

		// Heals only if armor is unchanged since the last tick; a change restarts the timer, e.g.
		// with a 5 s interval and a hit at 12 s, the 15 s tick restarts it and the next check
		// comes at 20 s.
		if (m_RecordArmorV != -1) {
			if (m_RecordArmorV == Globe.Game_Plane_Own_Armor) {
				float _maxArmor = GameObject.FindGameObjectWithTag("EventObj").GetComponent<Game>().GetPlaneVData(Globe.list_currentIndex, GameEnum.PLANE_DATA_TYPE_ARMOR, Globe.Game_Plane_Data_List[Globe.list_currentIndex].m_ArmorLevel);
				if (Globe.Game_Plane_Own_Armor < _maxArmor) {
					float v = GameObject.FindGameObjectWithTag("EventObj").GetComponent<Game>().GetPlaneVData(Globe.list_currentIndex, GameEnum.PLANE_DATA_TYPE_PSKILL, Globe.Game_Plane_Data_List[Globe.list_currentIndex].m_PSkillLevel);
					// Adds the skill value and caps it at the level's maximum.
					Globe.Game_Plane_Own_Armor += v;
					if (Globe.Game_Plane_Own_Armor > _maxArmor) Globe.Game_Plane_Own_Armor = _maxArmor;
					GameObject.FindGameObjectWithTag("EventObj").GetComponent<NGUIEvent>().UpdateArmorSlider();

				}
			} else {
				m_RecordArmorV = Globe.Game_Plane_Own_Armor;
				CancelInvoke("OpenPlaneSelfHeal");
				float t = Globe.Game_Plane_E_Self_Heal_Time;
				InvokeRepeating("OpenPlaneSelfHeal", t, t);
			}
		} else {
			m_RecordArmorV = Globe.Game_Plane_Own_Armor;
		}
	}

	public void PlaneRecover() {
		// Ends an active skill first, so slow-down, black hole and ray state are undone.
		if (m_ReleaseSkill) {
			InvokeSkillCallBack();
		}

		// Clears every asteroid and energy block, so the ship respawns in empty space.
		GameObject[] asteroidsA	= GameObject.FindGameObjectsWithTag("AsteroidA");
		GameObject[] asteroidsB	= GameObject.FindGameObjectsWithTag("AsteroidB");
		GameObject[] asteroidsC	= GameObject.FindGameObjectsWithTag("AsteroidC");
		GameObject[] energies	= GameObject.FindGameObjectsWithTag("Energy");

		for (int i = 0; i < asteroidsA.Length; i++) {
			Destroy(asteroidsA[i]);
		}
		for (int ii = 0; ii < asteroidsB.Length; ii++) {
			Destroy(asteroidsB[ii]);
		}
		for (int iii = 0; iii < asteroidsC.Length; iii++) {
			Destroy(asteroidsC[iii]);
		}
		for (int iiii = 0; iiii < energies.Length; iiii++) {
			Destroy(energies[iiii]);
		}
		
		// Restores the start pose, shows the ship and clears all movement input before Game
		// resumes.
		transform.position = m_PlanePos;
		transform.rotation = m_PlaneRotate;
		transform.gameObject.active = true;
		StopMove();
		m_FluctuationMove			= 0;
		m_RecordCurveFState 		= 0;

		GameObject.FindGameObjectWithTag("EventObj").GetComponent<Game>().GameRecover();
	}
}
