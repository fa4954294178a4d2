/*
 * Completes mission 5 once three objects tagged footballs have entered this trigger, hiding each
 * one as it enters. The count lives only in this component and restarts at 0 on each scene load.
 */
using UnityEngine;

public class ThreeBalls : MonoBehaviour
{

    int count;

    void Start()
    {
        count = 0;
    }

    void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.tag == "footballs") // for getting three football to island area...
        {
            // Balls that arrive after mission_5 is set stay visible and are not counted.
            if (PlayerPrefs.GetInt("mission_5") == 0)
            {
               print("ball detected...");
               other.gameObject.SetActive(false);
               count++;
                if (count >= 3)
                {
                    PlayerPrefs.SetInt("mission_5", 1);
                    print("Dispaly Panel for MISSION 5 completion...");
                    statement.instance.missionComplete.text = "Three Ball reached the island area";
                    Invoke("MissionComplete", 2.0f);
                }

            }



        }
    }

    void MissionComplete()
    {
        UIScript.instance.Dia_Success();
    }
}
