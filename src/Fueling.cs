/*
 * Counts fuel pickups in the saved Fueling key, a total shared by every pickup and kept across
 * sessions. When the Player touches a pickup, the count goes up by one, UIScript.fuelingFlag is
 * set and the pickup is hidden.
 */
using UnityEngine;

public class Fueling : MonoBehaviour
{
    int fuelCount;

    void Start()
    {
        UIScript.fuelingFlag = false;
        fuelCount = PlayerPrefs.GetInt("Fueling");
       
       
    }

    void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.tag == "Player")
        {
            // The saved count is read again instead of using the value from Start, since other
            // pickups may have raised it. For example, a stored 6 becomes 7 and completes mission
            // 4 if mission_4 is still 0.
            fuelCount = PlayerPrefs.GetInt("Fueling");
            fuelCount++;
            PlayerPrefs.SetInt("Fueling", fuelCount);
            Debug.Log("Fueling # " + fuelCount);
          
            UIScript.fuelingFlag = true;
            this.gameObject.SetActive(false);
            if (fuelCount >= 7 && PlayerPrefs.GetInt("mission_4") == 0)
            {
                PlayerPrefs.SetInt("mission_4", 1);
                print("Mission 4 completed.");
                statement.instance.missionComplete.text = "Fuel refilled 7 times";
                Invoke("MissionComplete", 2.0f);
            }

        }
    }

    void MissionComplete()
    {
        UIScript.instance.Dia_Success();
    }
}
