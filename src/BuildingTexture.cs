/*
 * Picks this object's material texture from the saved DayNightMode preference: element 0 for mode
 * 0 and element 1 for any other value. Start applies it once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BuildingTexture : MonoBehaviour
{
    public Texture[] buildingTexture;
    Renderer m_Renderer;

    void Start()
    {
        m_Renderer = GetComponent<Renderer>();
        if (PlayerPrefs.GetInt("DayNightMode") == 0)
         {
            m_Renderer.material.mainTexture = buildingTexture[0];
        }
        else
        {
            m_Renderer.material.mainTexture = buildingTexture[1];
        }
    }

    void Update()
    {
        // The choice is redone every frame only in build index 2, so a mode change saved there
        // shows at once.
        if (SceneManager.GetActiveScene().buildIndex == 2)
        {
            if (PlayerPrefs.GetInt("DayNightMode") == 0)
            {
                m_Renderer.material.mainTexture = buildingTexture[0];
            }
            else
            {
                m_Renderer.material.mainTexture = buildingTexture[1];
            }
        }
    }
}
