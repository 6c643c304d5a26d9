/*
 * Moves one floating asteroid or energy pickup toward the player along -z until it leaves the
 * field, gets absorbed or falls into a black hole. Start reads the type from the tag. For
 * asteroids it sets a random scale and rotation and stores armor data. Each frame Update reads the
 * shared speed and direction flag from the CreateAsteroid object, so changes there take effect at
 * once.
 */
using UnityEngine;

public class FlotageControl : MonoBehaviour {

    public float m_RotateV = 2f;
    public float m_DestroyZV = -10f;

    public AsteroidData m_AsteroidData;
    public bool m_IsEnergy;
    public bool m_EnergyAbsorb;
    public int m_EnergyAddCount;
    public GameObject m_PastAudio;
    public GameObject m_EatEnergyAudio;
    float m_moveSpeed ;
    bool m_NeedChangeDirection;

    bool m_PlayPastAudio;

    public bool m_NoviceGuide;

	// Use this for initialization
	void Start () {

        int nAsteroidType = GetAsteroidType();
        if (nAsteroidType != GameEnum.ENERGY)
        {
            m_IsEnergy = false;
           
            // The scale range comes from the CreateAsteroid spawner, so every asteroid's uniform
            // size falls between its min and max.
            float fMinScale = GameObject.FindGameObjectWithTag("CreateAsteroid").GetComponent<CreateAsteroid>().m_MinScale;
            float fMaxScale = GameObject.FindGameObjectWithTag("CreateAsteroid").GetComponent<CreateAsteroid>().m_MaxScale;
            float scale = Random.Range(fMinScale, fMaxScale);
            transform.localScale = new Vector3(scale, scale, scale);
            Vector3 rotateV = new Vector3(Random.Range(0f, 360f), Random.Range(0f, 360f), Random.Range(0f, 360f));
            transform.Rotate(rotateV, Space.Self);
            AttachData(scale, nAsteroidType);
        }
        else
        {
            m_IsEnergy = true;
        }
	}


    void AttachData(float _scale, int _type)
    {
        float armor = 0;
        // A type not matched here keeps an armor of 0.
        switch (_type)
        {
            case GameEnum.ASTEROID_A:
                armor = Globe.Game_Asteroid_A_Sunder_Armor;
                break;
            case GameEnum.ASTEROID_B:
                armor = Globe.Game_Asteroid_B_Sunder_Armor;
                break;
            case GameEnum.ASTEROID_C:
                armor = Globe.Game_Asteroid_C_Sunder_Armor;
                break;
        }
        m_AsteroidData = new AsteroidData(armor);
    }

    int GetAsteroidType()
    {
        // Tags are checked in order, and any untagged or other-tagged object counts as energy.
        if (CompareTag("AsteroidA"))
            return GameEnum.ASTEROID_A;

        if (CompareTag("AsteroidB"))
            return GameEnum.ASTEROID_B;

        if (CompareTag("AsteroidC"))
            return GameEnum.ASTEROID_C;

        return GameEnum.ENERGY;
    }
	
	// Update is called once per frame
	void Update () {

        // While paused the object neither moves nor gets destroyed.
        if (Globe.Game_Sate == GameEnum.GAME_STATE_PLAY_PAUSE)
            return;

        // Destroy takes effect at the end of the frame, so the rest of this Update still runs.
        if (transform.position.z < m_DestroyZV)
        {
            Destroy(gameObject);
        }
        // Guide objects skip all movement but are still removed once they pass m_DestroyZV.
        if (m_NoviceGuide)
        {
            return;
        }

        m_NeedChangeDirection = GameObject.FindGameObjectWithTag("CreateAsteroid").GetComponent<CreateAsteroid>().m_NeedChangeDirection;
        m_moveSpeed = GameObject.FindGameObjectWithTag("CreateAsteroid").GetComponent<CreateAsteroid>().m_MoveSpeed;
        if (m_IsEnergy)
        {
            // An absorbed pickup flies to the SkillObj at the shared speed instead of drifting.
            if (m_EnergyAbsorb )
            {
                Vector3 skillPos = GameObject.FindGameObjectWithTag("SkillObj").transform.position;
                transform.position = Vector3.MoveTowards(transform.position, skillPos, Time.deltaTime * m_moveSpeed);
                
                if ( transform.position.z <= skillPos.z) {
                    // After it arrives, the particle size grows by 1 each frame. Starting from 1,
                    // it passes 10 after ten frames, and then the pickup is removed.
                    GetComponent<ParticleSystem>().startSize ++;
                    if (GetComponent<ParticleSystem>().startSize > 10)
                    {
                        // The eat sound is spawned at the origin and removed after 2 seconds.
                        GameObject  EatEnergyAudio = Instantiate(m_EatEnergyAudio, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                        Destroy(EatEnergyAudio, 2);
                        Destroy(gameObject);
                    }
                }
            }
            else
            {
                transform.Translate(-Vector3.forward * Time.deltaTime * m_moveSpeed, Space.World);
                // The spin is m_RotateV degrees per frame around the local Y axis and is not
                // scaled by Time.deltaTime.
                transform.Rotate(0, m_RotateV, 0, Space.Self);
            }
            
        }
        else
        {
            if (m_NeedChangeDirection)
            {
                ChangeDirection();
            }
            else
            {
                transform.Translate(-Vector3.forward * Time.deltaTime * m_moveSpeed, Space.World);
                transform.Rotate(0, m_RotateV, 0, Space.Self);
            }
        }

        
	}

    void ChangeDirection()
    {
        // An asteroid at x >= 0 heads for the right black hole, and any other heads for the left
        // one.
        int nDirection = transform.position.x >= 0 ? 1 : -1;
        Vector3 blackHolePos = nDirection == 1 ? GameObject.FindGameObjectWithTag("BlackHoleR").transform.position :
            GameObject.FindGameObjectWithTag("BlackHoleL").transform.position;
        // Until z drops below Game_Black_Hole_Distance, the asteroid keeps drifting straight along
        // -z.
        if (transform.position.z < Globe.Game_Black_Hole_Distance)
        {

            transform.position = Vector3.MoveTowards(transform.position, blackHolePos, Time.deltaTime * m_moveSpeed);
            // The asteroid is removed once it reaches the hole's z depth, even if it has not
            // reached its x or y.
            if (transform.position.z <= blackHolePos.z)
            {
                Destroy(gameObject);
            }
        }
        else
        {
            transform.Translate(-Vector3.forward * Time.deltaTime * m_moveSpeed, Space.World);
        }
        transform.Rotate(0, m_RotateV, 0, Space.Self);
    }

    public void PlayPastAudio()
    {
        // The flag is never reset, so each object plays this sound at most once.
        if (m_PlayPastAudio)
            return;
        m_PlayPastAudio = true;
        GameObject PastAudio = Instantiate(m_PastAudio, transform.position, Quaternion.identity) as GameObject;
        Destroy(PastAudio, 2);
    }
}
