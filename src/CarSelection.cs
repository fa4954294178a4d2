/*
 * Runs the car-selection screen. Next and Back step a wrapping index over the cars array, and
 * ActivateCar shows only the car at that index. Each frame, Update mirrors that index into the
 * property panels, the price label and the lock or select buttons, reading the saved TotalScore
 * and per-car unlock keys. Select saves the index and loads the next build index behind a loading
 * screen, while PreviousLevel loads the previous one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Advertisements;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CarSelection : MonoBehaviour
{
    CarSelection instance;

    public float speed = 2.5f;
    public Transform[] cars;
    public GameObject[] properties;
    int currentCar = 0;
    public int[] prices;

    public GameObject lockBtn;
    public GameObject lockPic;
    int currCarPrice;
    public Text price;
    public Text TotalEarning;

    public GameObject selectbtn;
    public GameObject cashDialog;
    public GameObject loadingScreenBG;

    AsyncOperation ao;
    void Awake()
    {
       
       
        // Mutes all audio when the saved ToggleSounds value is 0; this method never raises the
        // volume.
        if(PlayerPrefs.GetInt("ToggleSounds") == 0)
        {
            AudioListener.volume = 0;
        }
       
    }

    void Start()
    {
        // Time.timeScale is global and outlives scene changes, so it is reset to normal speed
        // here.
        Time.timeScale = 1;
      
        cashDialog.SetActive(false);
        PlayerPrefs.SetInt("FirstTime",1);
        // Shows only the first car at start, because currentCar starts at 0.
        ActivateCar(currentCar);
    }

    void Update()
    {
        TotalEarning.text = PlayerPrefs.GetInt("TotalScore").ToString();

           // Panels are switched by the fixed indices 0 to 3, so properties needs at least four
           // entries. For any other index, no panel changes.
           if(currentCar == 0)
        {
            properties[0].SetActive(true);
            properties[1].SetActive(false);
            properties[2].SetActive(false);
            properties[3].SetActive(false);
        }
         else if(currentCar == 1)
        {
            properties[0].SetActive(false);
            properties[1].SetActive(true);
            properties[2].SetActive(false);
            properties[3].SetActive(false);
        }
        else if (currentCar == 2)
        {
            properties[0].SetActive(false);
            properties[1].SetActive(false);
            properties[2].SetActive(true);
            properties[3].SetActive(false);
        }
        else if (currentCar == 3)
        {
            properties[0].SetActive(false);
            properties[1].SetActive(false);
            properties[2].SetActive(false);
            properties[3].SetActive(true);
        }

        if (currentCar < 0)
        {
            currentCar = cars.Length - 1;
        }
        if (currentCar == cars.Length)
        {
            currentCar = 0;
        }
        // currCarPrice is refreshed every frame and is the amount Unlock later charges.
        currCarPrice = prices[currentCar];
        // A car counts as unlocked when its price is 0 or its saved key Unlocked plus index holds
        // the index itself, which Unlock writes; for example, buying car 2 stores Unlocked2 = 2.
        // An unset key reads as 0, so car 0 always passes this test.
        if (currCarPrice == 0 || PlayerPrefs.GetInt("Unlocked" + currentCar) == currentCar)
        {
            price.text = "Unlocked";
        }
        else
        {
            price.text = currCarPrice.ToString();
        }
        if (currCarPrice == 0 || PlayerPrefs.GetInt("Unlocked" + currentCar) == currentCar)
        {
            lockBtn.SetActive(false);
            lockPic.SetActive(false);
            selectbtn.SetActive(true);
        }
        else
        {
            lockBtn.SetActive(true);
            lockPic.SetActive(true);
            selectbtn.SetActive(false);
        }



    }

    public  void Next()
    {
        
        currentCar++;
        if (currentCar >= cars.Length)
        {
            currentCar = 0;
        }
        ActivateCar(currentCar);
    }

    public void Back()
    {
        currentCar--;
        if (currentCar < 0)
        {
            currentCar = cars.Length - 1;
        }
        ActivateCar(currentCar);
    }

    /// <summary>
    /// Charges currCarPrice, as last set by Update, against TotalScore; for example, a score of
    /// 1000 and a price of 600 leaves 400 and marks the car unlocked. Otherwise the cars are hidden
    /// behind the cash dialog until Ok shows the current car again.
    /// </summary>
    public void Unlock()
    {
        if (PlayerPrefs.GetInt("TotalScore") >= currCarPrice)
        {
            PlayerPrefs.SetInt("TotalScore",PlayerPrefs.GetInt("TotalScore")-currCarPrice);
            PlayerPrefs.SetInt("Unlocked" + currentCar, currentCar);
            PlayerPrefs.SetInt("unlockedLevels", 0);
        }
        else
        {
            HideAllCars();
            cashDialog.SetActive(true);
        }
       
    }

    public void Ok()
    {
        cashDialog.SetActive(false);
        ActivateCar(currentCar);
    }

    /// <summary>
    /// Saves the chosen index as SelectedCar, which LoadCarInLevel reads in Awake of the loaded
    /// scene.
    /// </summary>
    public void Select()
    {
        LoadTheLevel(SceneManager.GetActiveScene().buildIndex + 1);
        HideAllCars();
        PlayerPrefs.SetInt("SelectedCar", currentCar);
       
    }


    public void PreviousLevel()
    {
        // An ad is shown only if one is ready; the load goes ahead either way.
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
        HideAllCars();
        LoadTheLevel(SceneManager.GetActiveScene().buildIndex - 1);
    }

    #region LoadingScreen

    public void LoadTheLevel(int sceneIndex)
    {

        loadingScreenBG.SetActive(true);
        StartCoroutine(LoadLevelAsync(sceneIndex));

    }

    /// <summary>
    /// Starts the asynchronous load with activation allowed, so the scene switches as soon as
    /// loading finishes. The coroutine yields once and ends without waiting for the load.
    /// </summary>
    IEnumerator LoadLevelAsync(int sceneIndex)
    {
        ao = SceneManager.LoadSceneAsync(sceneIndex);
        ao.allowSceneActivation = true;

        yield return null;

    }
    #endregion
    void ActivateCar(int j)
    {
        for (int a = 0; a < cars.Length; a++)
        {
            if (a == j)
            {
                cars[a].gameObject.SetActive(true);
            }
            else
            {
                cars[a].gameObject.SetActive(false);
            }
        }
    } 
    void HideAllCars()
    {
        for (int a = 0; a < cars.Length; a++)
        {
           
            cars[a].gameObject.SetActive(false);
            
        }
    }



}
