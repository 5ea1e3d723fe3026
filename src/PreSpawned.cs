/*
 * Shows the prespawned count, set from elsewhere, in this object's UI Text every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class PreSpawned : MonoBehaviour {
    [HideInInspector]
    public int prespawned;

    void Update () {
        gameObject.GetComponent<Text>().text = "(" + prespawned + " Pre-Spawned)";
    }
}
