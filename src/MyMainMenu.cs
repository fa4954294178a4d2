/*
 * Drives the main menu. On Start it matches the sound icon and the global audio volume to the
 * saved ToggleSounds value, keeps the screen awake and asks the ads manager for a banner. The
 * buttons toggle sound, open external pages, quit, or load the next build index behind a loading
 * screen, and the Escape key also quits.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MyMainMenu : MonoBehaviour {

    public Image soundImage;
    public Sprite soundOn;
    public Sprite soundOff;

    AsyncOperation ao;
    public GameObject loadingScreenBG;

    void Start () {
        ToggleSprites();
        CheckSounds();
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        CybetorAdsManager.instance.ShowBanner();
    }

    // Update is called once per frame
    void Update()
    {
        // On Android, Escape is the back button, so pressing back quits the app from this menu.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }


    void CheckSounds()
    {
        if (PlayerPrefs.GetInt("ToggleSounds") == 0)
        {
            AudioListener.volume = 0;
        }
        else
        {
            AudioListener.volume = 1;
        }
    }

    public void Play()
    {
        LoadTheLevel(SceneManager.GetActiveScene().buildIndex+1);
    }

    public void More()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
    }

    public void RateUs()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app");
    }

    public void Exit()
    {
        Application.Quit();
    }

    public void Privacy()
    {
        Application.OpenURL("http://studio.example/privacy.html");
    }

    void ToggleSprites()
    {
        if(PlayerPrefs.GetInt("ToggleSounds") == 0)
        {
            soundImage.sprite = soundOff;
        }
        else
        {
            soundImage.sprite = soundOn;
        }
    }

    public void ToggleSound()
    {
        // Switches the saved value between 0 (muted) and 1, treating any nonzero value as on, then
        // refreshes the icon and the volume from it.
        if (PlayerPrefs.GetInt("ToggleSounds") == 0)
        {
            PlayerPrefs.SetInt("ToggleSounds", 1);
        }
        else
        {
            PlayerPrefs.SetInt("ToggleSounds", 0);
        }
        ToggleSprites();
        CheckSounds();
    }

    #region LoadingScreen

    public void LoadTheLevel(int sceneIndex)
    {

        loadingScreenBG.SetActive(true);
        StartCoroutine(LoadLevelAsync(sceneIndex));

    }

    /// <summary>
    /// Same loader as in CarSelection: activation is allowed, and the coroutine ends after one
    /// frame.
    /// </summary>
    IEnumerator LoadLevelAsync(int sceneIndex)
    {
        ao = SceneManager.LoadSceneAsync(sceneIndex);
        ao.allowSceneActivation = true;

        yield return null;

    }
    #endregion
}
