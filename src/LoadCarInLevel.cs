/*
 * On Awake, shows only the car at the saved SelectedCar index and places it at a random point,
 * with x in -250 to 250 and z in -300 to 300. It then hands that car to the RCC_Camera on this
 * object.
 */
using UnityEngine;

public class LoadCarInLevel : MonoBehaviour {
    
    public GameObject[] cars;
    void Awake()
    {
        int selectedCar = PlayerPrefs.GetInt("SelectedCar");
        cars[selectedCar].SetActive(true);
        cars[selectedCar].transform.position = new Vector3(Random.Range(-250f,250f), 1.35f, Random.Range(-300f,300f));
        for (int i = 0; i < cars.Length; i++)
        {
            if (i == selectedCar)
            {
                cars[i].SetActive(true);
            }
            else
            {
                cars[i].SetActive(false);
            }
        }
        GetComponent<RCC_Camera>().SetPlayerCar(cars[selectedCar]);
       
    }

}
