/*
 * On start, adds one to the spawned count kept by the Manager object's Spawned_Exploded.
 */
using UnityEngine;

public class AddToSpawned : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GameObject.Find ("Manager").GetComponent<Spawned_Exploded>().spawned = GameObject.Find ("Manager").GetComponent<Spawned_Exploded>().spawned + 1;	
	}
}
