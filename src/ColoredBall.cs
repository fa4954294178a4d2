/*
 * Completes mission 6 once: when an object tagged colordBall enters this trigger while mission_6
 * is still 0, this object is hidden, the flag is saved as 1, the statement text is set, and
 * MissionComplete is scheduled two seconds later to open the success dialog.
 */
using UnityEngine;

public class ColoredBall : MonoBehaviour
{

  
    void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.tag == "colordBall")
        {
            if (PlayerPrefs.GetInt("mission_6") == 0)
            {
                print("colored ball detected");
                this.gameObject.SetActive(false);
                PlayerPrefs.SetInt("mission_6", 1);
                print("Display Panel for MISSION 6 completion...");
                statement.instance.missionComplete.text = "Colored Ball reached the light house area";
                Invoke("MissionComplete", 2.0f);
            }

        }
    }

    void MissionComplete()
    {
        UIScript.instance.Dia_Success();
    }
}
