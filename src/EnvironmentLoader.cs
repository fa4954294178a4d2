/*
 * On Awake, spawns a copy of the assigned environment prefab at that prefab's own position and
 * rotation.
 */
using UnityEngine;

public class EnvironmentLoader : MonoBehaviour {

    public GameObject environment;
    void Awake()
    {
        Instantiate(environment, environment.transform.position, environment.transform.rotation);
    }
} 
