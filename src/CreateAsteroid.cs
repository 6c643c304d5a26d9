/*
 * Spawns asteroid prefabs on a repeating timer, which Start opens unless the player is new. Each
 * tick, while the game state is play-start, creates m_CreateCount asteroids at random points
 * inside this object's scaled box; the first lands at the plane's x and y instead when
 * m_CreateFollowAsteroid is set. The Add methods shorten the interval or raise the count, then
 * restart the timer so the change takes effect. ChangeSpeed with a speed scales the interval and
 * count by the speed ratio and records the old values; a call without a speed restores them.
 */
using UnityEngine;

public class CreateAsteroid : MonoBehaviour {
	public float m_CreateSpeed;
	public float m_MinCreateSpeed;
	public int m_MaxCreateCount;
	public float m_MaxMoveSpeed;
	public bool m_NeedChangeDirection;
	public GameObject[] m_AsteroidObj;
	public bool m_CreateFollowAsteroid;
	public GameObject m_Plane;
	public float m_MinScale = 1;
	public float m_MaxScale = 2;
	public float m_MoveSpeed = 10;
	private float m_RecordMoveSpeed;
	private float m_RecordCreateSpeed;
	private float m_RecordCreateCount;
	
	private int m_CreateCount = 1;

	void Start () {
		if (Globe.Game_Is_New_Player != 1) {
			OpenCreateAsteroid();
		}
		m_CreateFollowAsteroid = false;
	}

	// 开启生成流星
	public void OpenCreateAsteroid() {
		InvokeRepeating("InvokeCreateAsteroid", m_CreateSpeed, m_CreateSpeed);
	}

	// 关闭生成流星
	void CloseCreateAsteroid() {
		CancelInvoke("InvokeCreateAsteroid");
	}

	// Invoke 循环生成流星
	void InvokeCreateAsteroid() {
		if (Globe.Game_Sate != GameEnum.GAME_STATE_PLAY_START) {
			return;
		}

		for (int i = 0; i < m_CreateCount; i ++) {
			SpawnWaves();
		}
	}

	// 每次生成流星
	void SpawnWaves() {
		Vector3 spawnPosition = new Vector3();
		if (m_CreateFollowAsteroid) {
			spawnPosition = new Vector3 (m_Plane.transform.position.x, m_Plane.transform.position.y, transform.position.z);
			m_CreateFollowAsteroid = false;
		} else {
			spawnPosition = new Vector3 (
				Random.Range (transform.position.x - (transform.localScale.x / 2f), transform.position.x + (transform.localScale.x / 2f)),
				Random.Range (transform.position.y - (transform.localScale.y / 2f), transform.position.y + (transform.localScale.y / 2f)),
				transform.position.z);
		}

		// Float Random.Range can return its max, so the bound Length-1+0.9 keeps the truncated
		// index within 0..Length-1; with 3 prefabs the range is 0..2.9, giving 0, 1 or 2.
		float asteroidAry = m_AsteroidObj.Length - 1 + 0.9f;
		int asteroidAryNum = (int)Random.Range (0, asteroidAry);
		Instantiate (m_AsteroidObj [asteroidAryNum], spawnPosition, Quaternion.identity);
	}

	// 增加生成流星速度
	public void AddCreateAsteroidSpeed() {
		if (m_CreateSpeed > m_MinCreateSpeed) {
			m_CreateSpeed -= 0.05f;
			CloseCreateAsteroid();
			OpenCreateAsteroid();
		}
	}

	// 增加生成流星数量
	public void AddCreateAsteroidCount() {
		if (m_CreateCount < m_MaxCreateCount) {
			m_CreateCount ++;
			CloseCreateAsteroid();
			OpenCreateAsteroid();
		}
	}

	// 增加流星飞行速度
	public void AddAsteroidMoveSpeed () {
		if (m_MoveSpeed < m_MaxMoveSpeed) {
			m_MoveSpeed += 2;
		}
	}

	// 改变每波生成数量和速度
	public void ChangeSpeed(bool _SlowDown = false, float _Speed = -1f) {
		if (_SlowDown && _Speed != -1 ) {
			m_RecordCreateSpeed = m_CreateSpeed;
			// The interval grows as speed drops: move speed 10, target 5 and interval 1 give 2
			// seconds.
			m_CreateSpeed = (m_MoveSpeed / _Speed) * m_CreateSpeed;

			m_RecordCreateCount = m_CreateCount;
			m_CreateCount = (int)((_Speed / m_MoveSpeed) * m_CreateCount);
			// Truncation can give 0 (for example 5/10 × 1 → 0), and then the count stays at 1.
			if (m_CreateCount == 0) {
				m_CreateCount = 1;
			}

			CloseCreateAsteroid();
			OpenCreateAsteroid();

			m_RecordMoveSpeed = m_MoveSpeed;
			m_MoveSpeed = _Speed;
		} else {
			// Restores the values recorded by the slowing call; if no such call has happened yet,
			// the recorded fields are still zero.
			m_MoveSpeed = m_RecordMoveSpeed;

			m_CreateSpeed = m_RecordCreateSpeed;
			
			m_CreateCount = (int)m_RecordCreateCount;
			
			CloseCreateAsteroid();
			OpenCreateAsteroid();
		}
	}
}
