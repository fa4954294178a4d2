// Stand-in for the car-follow camera of a third-party vehicle package: it keeps the car it follows.
using UnityEngine;

public class RCC_Camera : MonoBehaviour
{
    public GameObject playerCar;

    public void SetPlayerCar(GameObject player) => playerCar = player;
}
