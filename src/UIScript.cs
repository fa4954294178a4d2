using UnityEngine;

/// <summary>
/// The level's UI: the ring counters and fueling flag that the mission scripts share, and the
/// success dialog that a completed mission opens.
/// </summary>
public class UIScript : MonoBehaviour
{
    public static UIScript instance;
    public static bool fuelingFlag;
    public static int YellowCount, OrangeCount, GreenCount;

    public GameObject successDialog;

    void Awake()
    {
        instance = this;
    }

    public void Dia_Success()
    {
        successDialog.SetActive(true);
    }
}
