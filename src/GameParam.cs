/*
 * Bundles the game's tuning values into one object: scoring speed and its step, asteroid count,
 * speed and movement steps, per-asteroid values, energy-spawn speed and count ranges, collision
 * values, two skills' parameters, skill and recover counts, recover timing, and asteroid
 * following. Every field is public and is written only by the constructor, which copies its 24
 * arguments straight across with no checks or conversion. Callers read the fields directly.
 */
using UnityEngine;

public class GameParam {

	public int			m_crypt;
	public float		m_scoringSpeed;
	public int			m_addScoringSpeedSL;
	public int			m_addAsteroidCountSL;
	public int			m_addAsteroidSpeedSL;
	public int			m_addAsteroidMoveSL;
	public float		m_asteroidASunderArmor;
	public float		m_asteroidBSunderArmor;
	public float		m_asteroidCSunderArmor;
	/// <summary>
	/// These values come in min/max pairs, as do the two count fields below. Nothing here checks
	/// that each min is not greater than its max.
	/// </summary>
	public float		m_createEnergyMinSpeedSL;
	public float		m_createEnergyMaxSpeedSL;
	public int			m_createEnergyMinCount;
	public int			m_createEnergyMaxCount;
	public float		m_collisionAsteroid;
	public float		m_collisionEnergy;
	public float		m_skillDSlowDownSpeed;
	public int			m_skillDCloakTime;
	public float		m_skillEBlackHoleDistance;
	public float		m_skillESelfHealTime;
	public int			m_skillCount;
	public int			m_recoverCount;
	public float		m_recoverCDCreateAsteroid;
	public int			m_recoverCDTime;
	public int			m_asteroidFollowSL;

	/// <summary>
	/// Arguments are positional and map one-to-one onto the fields in declaration order. Many
	/// neighbouring parameters share a type, so a swapped pair of ints or floats still compiles and
	/// silently stores values in the wrong fields. Keep call sites in exactly this order.
	/// </summary>
	public GameParam( int _crypt, float _scoringSpeed, int _addScoringSpeedSL, int _addAsteroidCountSL, int _addAsteroidSpeedSL,
	                 int _addAsteroidMoveSL, float _asteroidASunderArmor, float _asteroidBSunderArmor, 
	                 float _asteroidCSunderArmor, float _createEnergyMinSpeedSL, float _createEnergyMaxSpeedSL, 
	                 int _createEnergyMinCount,  int _createEnergyMaxCount, float _collisionAsteroid,
	                 float _collisionEnergy, float _skillDSlowDownSpeed, int _skillDCloakTime, float _skillEBlackHoleDistance,
	                 float _skillESelfHealTime, int _skillCount, int _recoverCount, float _recoverCDCreateAsteroid, 
	                 int _recoverCDTime, int _asteroidFollowSL)
	{
		m_crypt 						= _crypt;
		m_scoringSpeed 					= _scoringSpeed;
		m_addScoringSpeedSL 			= _addScoringSpeedSL;
		m_addAsteroidCountSL 			= _addAsteroidCountSL;
		m_addAsteroidSpeedSL 			= _addAsteroidSpeedSL;
		m_addAsteroidMoveSL 			= _addAsteroidMoveSL;
		m_asteroidASunderArmor 			= _asteroidASunderArmor;
		m_asteroidBSunderArmor 			= _asteroidBSunderArmor;
		m_asteroidCSunderArmor 			= _asteroidCSunderArmor;
		m_createEnergyMinSpeedSL 		= _createEnergyMinSpeedSL;
		m_createEnergyMaxSpeedSL 		= _createEnergyMaxSpeedSL;
		m_createEnergyMinCount 			= _createEnergyMinCount;
		m_createEnergyMaxCount 			= _createEnergyMaxCount;
		m_collisionAsteroid 			= _collisionAsteroid;
		m_collisionEnergy 				= _collisionEnergy;
		m_skillDSlowDownSpeed			= _skillDSlowDownSpeed;
		m_skillDCloakTime 				= _skillDCloakTime;
		m_skillEBlackHoleDistance 		= _skillEBlackHoleDistance;
		m_skillESelfHealTime 			= _skillESelfHealTime;
		m_skillCount 					= _skillCount;
		m_recoverCount 					= _recoverCount;
		m_recoverCDCreateAsteroid		= _recoverCDCreateAsteroid;
		m_recoverCDTime 				= _recoverCDTime;
		m_asteroidFollowSL				= _asteroidFollowSL;
	}
}
