/*
 * Plain holder for one asteroid float value, set once by its constructor.
 */
using UnityEngine;

public class AsteroidData {
	public float		m_SunderArmorV;

	public AsteroidData( float _SunderArmorV)
	{
		m_SunderArmorV = _SunderArmorV;
	}
}
