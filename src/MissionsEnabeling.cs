/*
 * Hides a marker in the mission list for each mission whose saved flag, mission_1 through
 * mission_11, is still 0.
 */
using UnityEngine;

public class MissionsEnabeling : MonoBehaviour {
    /// <summary>
    /// Runs on every enable, not just once, so reopening the list checks the saved flags again.
    /// Markers are only ever hidden here and never shown again.
    /// </summary>
    void OnEnable()
    {
        // Each entry is found by name among the active objects in the scene, and its marker is the
        // first child of its second child. An inactive or renamed entry, or a different child
        // order, breaks the lookup.
        if (PlayerPrefs.GetInt("mission_1") == 0)
        {
            GameObject.Find("MissionEntry_1").transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
        }
        if (PlayerPrefs.GetInt("mission_2") == 0)
        {
            GameObject.Find("MissionEntry_2").transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
        }
        if (PlayerPrefs.GetInt("mission_3") == 0)
        {
            GameObject.Find("MissionEntry_3").transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
        }
        if (PlayerPrefs.GetInt("mission_4") == 0)
        {
            GameObject.Find("MissionEntry_4").transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
        }
        if (PlayerPrefs.GetInt("mission_5") == 0)
        {
            GameObject.Find("MissionEntry_5").transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
        }
        if (PlayerPrefs.GetInt("mission_6") == 0)
        {
            GameObject.Find("MissionEntry_6").transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
        }
        if (PlayerPrefs.GetInt("mission_7") == 0)
        {
            GameObject.Find("MissionEntry_7").transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
        }
        if (PlayerPrefs.GetInt("mission_8") == 0)
        {
            GameObject.Find("MissionEntry_8").transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
        }
        if (PlayerPrefs.GetInt("mission_9") == 0)
        {
            GameObject.Find("MissionEntry_9").transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
        }
        if (PlayerPrefs.GetInt("mission_10") == 0)
        {
            GameObject.Find("MissionEntry_10").transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
        }
        if (PlayerPrefs.GetInt("mission_11") == 0)
        {
            GameObject.Find("MissionEntry_11").transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
        }
    }

}
