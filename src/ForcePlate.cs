/*
 * Pushes each object that enters the trigger along its own up axis by force; every entering
 * collider needs a Rigidbody.
 */
using UnityEngine;

public class ForcePlate : MonoBehaviour {
	public int force;
	
	// Use this for initialization
	void Start () {
	
	}

	void OnTriggerEnter(Collider other)
	{
		other.GetComponent<Rigidbody>().AddForce(other.transform.up * force);
		print(other + "Entered");
	}
}
