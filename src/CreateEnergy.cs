/*
 * Spawns energy pickups inside this object's scaled area each time the score, minus
 * Globe.Game_Crypt, passes a randomly growing threshold. Update checks the threshold and calls
 * CreateEnergyObj once per pickup, which picks a prefab and sets how much energy it gives.
 */
using UnityEngine;

public class CreateEnergy : MonoBehaviour
{

    public GameObject[] m_EnergyObj;
    public GameObject m_BrokenRecordEffect;
    int m_CreateSpeedScore;
	// Use this for initialization
	void Start () {
        // The first threshold is a random value between the min and max spawn-speed settings.
        m_CreateSpeedScore = (int)Random.Range(Globe.Game_Min_Score_Create_Energy_Speed, Globe.Game_Max_Score_Create_Energy_Speed);
	}
	
	// Update is called once per frame
    void Update()
    {
        if (Globe.Game_Score - Globe.Game_Crypt > m_CreateSpeedScore)
        {
            // The threshold moves forward by a new random step before spawning, so one crossing
            // gives only one batch.
            m_CreateSpeedScore += (int)Random.Range(Globe.Game_Min_Score_Create_Energy_Speed, Globe.Game_Max_Score_Create_Energy_Speed);
            // The integer Random.Range excludes its maximum, so the +1 lets the max count itself
            // be picked.
            int num = Random.Range(Globe.Game_Min_Score_Create_Energy_Count, Globe.Game_Max_Score_Create_Energy_Count + 1);
            for (int i = 0; i < num; i++)
            {
                CreateEnergyObj();
            }
        }
    }

    void CreateEnergyObj()
    {
        // The x and y values are uniform within the transform's scale, centred on its position.
        Vector3 pos = new Vector3(Random.Range(transform.position.x - transform.localScale.x / 2, transform.position.x + transform.localScale.x / 2),
            Random.Range(transform.position.y - transform.localScale.y / 2, transform.position.y + transform.localScale.y / 2),
            transform.position.z);
        GameObject energyObj = null;

        float fAllProbability = m_EnergyObj.Length - 1 + 0.9f;
        // With 3 prefabs the float range is 0 to 2.9, so truncation gives 0, 1 or 2, and 2 is
        // slightly less likely.
        int num = (int)Random.Range(0, fAllProbability);
        energyObj = Instantiate(m_EnergyObj[num], pos, Quaternion.identity) as GameObject;
        int nCount = 0;
        // Index 0 gives 2, 1 gives 3 and 2 gives 5; any higher index leaves the count at 0.
        switch (num)
        {
            case 0:
                nCount = 2;
                break;
            case 1:
                nCount = 3;
                break;
            case 2:
                nCount = 5;
                break;
        }
        
        energyObj.GetComponent<FlotageControl>().m_EnergyAddCount = nCount;
    }

    public void CreateBrokenRecordEffect()
    {
        Instantiate(m_BrokenRecordEffect, transform.position, Quaternion.identity);

    }

}
