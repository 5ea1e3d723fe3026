/*
 * Passes a button press on to the Spawner on the assigned ObjectSpawner.
 */
using UnityEngine;

public class ButtonScript : MonoBehaviour {

    public GameObject ObjectSpawner;

    public void Spawn()
    {
        ObjectSpawner.GetComponent<Spawner>().Spawn();
    }
}
