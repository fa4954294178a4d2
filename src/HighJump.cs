/*
 * Shows the player's scaled height while the player is at or above y 30, and completes mission 10
 * at y 45 or higher.
 */
using UnityEngine;
using UnityEngine.UI;

public class HighJump : MonoBehaviour {

    float distance;
    public GameObject Player;
    public Text heightValue;
   public GameObject heightBox;

    float height;
    void Start()
    {
        Player = GameObject.FindWithTag("Player");
        // Clears mission_10 on every scene start, so the mission can be completed again in each
        // session.
        PlayerPrefs.SetInt("mission_10", 0);
    }

    void Update()
    {
        if (Player.transform.position.y >= 30.0f)
        {
            Debug.Log("Height : " +Player.transform.position.y*5.55f);
            // Height is y times 5.55, truncated for display; for example, y 45 gives 249.75, shown
            // as 249.
            height = Player.transform.position.y * 5.55f;
            heightBox.SetActive(true);
            heightValue.text = ((int)height).ToString();

            if (Player.transform.position.y >= 45.0f && PlayerPrefs.GetInt("mission_10") == 0)
            {
                PlayerPrefs.SetInt("mission_10", 1);
                print("High Jump... Mission 10 complete.");
                statement.instance.missionComplete.text = "You jumped 250m high doing a stunt";
                Invoke("MissionComplete", 2.0f);
            }
        }
        else
        {
            heightBox.SetActive(false);
        }
    }

    void MissionComplete()
    {
        UIScript.instance.Dia_Success();
    }
}
