/*
 * Chooses the skybox and directional light from the saved DayNightMode. Mode 0 uses skybox 0 with
 * the light on; any other value uses skybox 1 with the light off.
 */
using UnityEngine;
using UnityEngine.SceneManagement; 

public class SkyboxChange : MonoBehaviour
{
    public Material[] skyboxes;
    public GameObject directionalLight;

    void Start()
    {
        if (PlayerPrefs.GetInt("DayNightMode") == 0)
        {
            RenderSettings.skybox = skyboxes[0];
            directionalLight.SetActive(true);
        }
        else
        {
            RenderSettings.skybox = skyboxes[1];
            directionalLight.SetActive(false);
        }
    }

    void Update()
    {
        // Reapplied every frame only in build index 2, like BuildingTexture, so both follow a mode
        // change made there.
        if (SceneManager.GetActiveScene().buildIndex == 2)
        {
            if (PlayerPrefs.GetInt("DayNightMode") == 0)
            {
                RenderSettings.skybox = skyboxes[0];
                directionalLight.SetActive(true);
            }
            else
            {
                RenderSettings.skybox = skyboxes[1];
                directionalLight.SetActive(false);
            }
        }
    }
}
