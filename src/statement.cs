/*
 * Exposes the mission-complete text to the mission scripts through a static instance set in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class statement : MonoBehaviour {

    public static statement instance;
    public Text missionComplete;


    void Awake()
    {
        instance = this;
    }

}
