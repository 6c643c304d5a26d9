/*
 * CameraRock starts a z-axis roll shake whose random amplitude Update shrinks each frame until it
 * resets.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour {
	public float m_ShakeLimit;
	private float m_Shake;
	private bool m_ShakeSwitch;

	void Start () {
		m_ShakeSwitch = false;
		m_Shake = 0;
	}

	void Update () {
		if (m_ShakeSwitch) {
			var rotation = Random.Range(0, m_Shake * 2) - m_Shake;
			transform.rotation = Quaternion.Euler(0, 0, rotation);
			// The amplitude decays geometrically: from a limit of 2 it drops below 0.05 after 76
			// frames.
			m_Shake = m_Shake / 1.05f;
			if (m_Shake < 0.05f) {
				transform.rotation = Quaternion.Euler(0, 0, 0);
				m_Shake = 0;
				m_ShakeSwitch = false;
			}
		}
	}

	public void CameraRock() {
		m_ShakeSwitch = true;
		m_Shake = m_ShakeLimit;
	}
}
