/*
 * Exposes the ring sound and coins panel to Rings through a static instance.
 */
using UnityEngine;

public class RingSound : MonoBehaviour {

    public static RingSound instance;

    public AudioSource sound;
    public GameObject coinsPanel;

	void Start () {
        instance = this;
	}
	
	
}
