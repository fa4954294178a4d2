/*
 * Loads the next build index after time seconds. On a first run, when FirstTime is below 1, it
 * saves FirstTime as 1 and turns sound on by default.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashScreen : MonoBehaviour {
    public float time;
    // Use this for initialization
    void Start () {
        Time.timeScale = 1;
        Invoke("Method", time);
        if(PlayerPrefs.GetInt("FirstTime") < 1)
        {
            FirstTime();
        }
        
	}
	void FirstTime()
    {
        PlayerPrefs.SetInt("FirstTime", 1);
        PlayerPrefs.SetInt("ToggleSounds", 1);
    }
    void Method()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex+1);
    }
}
