/*
 * Completes mission 11 on the second collision by the Player while mission_11 is 0, hiding the
 * path object at once. MissionComplete, invoked two seconds later, hides this object and opens the
 * success dialog.
 */
using UnityEngine;

public class HitRider : MonoBehaviour {

    int count;

    public GameObject path;
    void Start()
    {
        count = 0;
    }


    void OnCollisionEnter(Collision other)
    {

        if (other.gameObject.tag == "Player" && PlayerPrefs.GetInt("mission_11") == 0)
        {
            print("Collision occured...");
            count++;
            if (count >= 2)
            {
                path.SetActive(false);
                PlayerPrefs.SetInt("mission_11", 1);
                print("Crashed... Mission 11 complete.");
                statement.instance.missionComplete.text = "Rider is crashed";
                Invoke("MissionComplete", 2.0f);
            }

        }
    }

    void MissionComplete()
    {
        gameObject.SetActive(false);
        UIScript.instance.Dia_Success();
    }
}
