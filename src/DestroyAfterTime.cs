/*
 * Destroys its object time seconds after it starts.
 */
using UnityEngine;
using System.Collections;

public class DestroyAfterTime : MonoBehaviour {
	public int time;

	void Start () 
	{
		StartCoroutine("Timer");
	}

	IEnumerator Timer(){
		yield return new WaitForSeconds(time);
		Destroy(gameObject);
	}
}
