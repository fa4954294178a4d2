/*
 * When the Player enters a ring trigger tagged yellowRing, orangeRing or greenRing, this adds 50
 * to the saved TotalScore, plays the shared ring sound and shows the coins panel for one second.
 * The colour counters are statics on UIScript. Each completed mission sets its flag, writes the
 * statement text and schedules the success dialog after two seconds.
 */
using UnityEngine;

/// <summary>
/// Rings share one static counter per colour. Reaching three of a colour completes one mission, and
/// five completes another. Each ring pays and counts once per scene load.
/// </summary>
public class Rings : MonoBehaviour
{
    /// <summary>
    /// Set only when the Player passes a recognised ring, so other colliders never use up the ring.
    /// </summary>
    bool passed;

    void Start()
    {
        // Each ring zeroes all three shared counters in its own Start, which is what restarts the
        // counts on a scene load.
        UIScript.YellowCount = 0;
        UIScript.OrangeCount = 0;
        UIScript.GreenCount = 0;
    }

    /// <summary>
    /// Non-Player colliders also reach here, but they fall through every branch without effect.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (passed)
        {
            return;
        }
        if (other.gameObject.tag == "Player" && gameObject.tag == "yellowRing")
        {
            passed = true;
            // The score is read and written back through PlayerPrefs, so it persists and is what
            // CarSelection spends on unlocks.
            PlayerPrefs.SetInt("TotalScore", PlayerPrefs.GetInt("TotalScore") + 50);
            RingSound.instance.sound.Play();
            RingSound.instance.coinsPanel.SetActive(true);
            // DisablePanel hides the panel one second later; overlapping passes each schedule
            // their own hide.
            Invoke("DisablePanel", 1f);
            print("yellow tag detected...");
            UIScript.YellowCount += 1;
            // The thresholds use ==, so each fires only on its exact count. For example, the third
            // yellow ring gives 3 and checks mission_1, and the fifth gives 5 and checks
            // mission_7. A mission already flagged 1 is skipped, and the ring only pays.
            if (UIScript.YellowCount == 3)
            {
                if (PlayerPrefs.GetInt("mission_1") == 0)
                {
                    PlayerPrefs.SetInt("mission_1", 1);
                    print("Dispaly Panel for MISSION 1 completion...");
                    statement.instance.missionComplete.text = "Three yellow rings collected";
                    Invoke("MissionComplete", 2.0f);
                }

            }
            if (UIScript.YellowCount == 5)
            {
                if (PlayerPrefs.GetInt("mission_7") == 0)
                {
                    PlayerPrefs.SetInt("mission_7", 1);
                    print("Dispaly Panel for MISSION 7 completion...");
                    statement.instance.missionComplete.text = "Five yellow rings collected";
                    Invoke("MissionComplete", 2.0f);
                }

            }
        }
        // Orange rings follow the same steps with OrangeCount: mission_2 at three and mission_8 at
        // five.
        if (other.gameObject.tag == "Player" && gameObject.tag == "orangeRing")
        {
            passed = true;
            PlayerPrefs.SetInt("TotalScore", PlayerPrefs.GetInt("TotalScore") + 50);
            RingSound.instance.sound.Play();
            RingSound.instance.coinsPanel.SetActive(true);
            Invoke("DisablePanel", 1f);
            print("orange tag detected...");
            UIScript.OrangeCount += 1;
            if (UIScript.OrangeCount == 3)
            {
                if (PlayerPrefs.GetInt("mission_2") == 0)
                {
                    PlayerPrefs.SetInt("mission_2", 1);
                    print("Dispaly Panel for MISSION 2 completion...");
                    statement.instance.missionComplete.text = "Three orange rings collected";
                    Invoke("MissionComplete", 2.0f);
                }

            }
            if (UIScript.OrangeCount == 5)
            {
                if (PlayerPrefs.GetInt("mission_8") == 0)
                {
                    PlayerPrefs.SetInt("mission_8", 1);
                    print("Dispaly Panel for MISSION 8 completion...");
                    statement.instance.missionComplete.text = "Five orange rings collected";
                    Invoke("MissionComplete", 2.0f);
                }

            }
        }
        // Green rings use GreenCount: mission_3 at three and mission_9 at five.
        if (other.gameObject.tag == "Player" && gameObject.tag == "greenRing")
        {
            passed = true;
            PlayerPrefs.SetInt("TotalScore", PlayerPrefs.GetInt("TotalScore") + 50);
            RingSound.instance.sound.Play();
            RingSound.instance.coinsPanel.SetActive(true);
            Invoke("DisablePanel", 1f);
            print("green tag detected...");
            UIScript.GreenCount += 1;
            if (UIScript.GreenCount == 3)
            {
                if (PlayerPrefs.GetInt("mission_3") == 0)
                {
                    PlayerPrefs.SetInt("mission_3", 1);
                    print("Dispaly Panel for MISSION 3 completion...");
                    statement.instance.missionComplete.text = "Three green rings collected";
                    Invoke("MissionComplete", 2.0f);
                }

            }
            if (UIScript.GreenCount == 5)
            {
                if (PlayerPrefs.GetInt("mission_9") == 0)
                {
                    PlayerPrefs.SetInt("mission_9", 1);
                    print("Dispaly Panel for MISSION 9 completion...");
                    statement.instance.missionComplete.text = "Five green rings collected";
                    Invoke("MissionComplete", 2.0f);
                }

            }
        }


    }

    void MissionComplete()
    {
        UIScript.instance.Dia_Success();
    }

    void DisablePanel()
    {
        RingSound.instance.coinsPanel.SetActive(false);
    }
}
