/*
 * Destroys any non-player object that enters the trigger, counts it as exploded on the Manager and
 * leaves explosion particles in its place. The player is instead moved back to startPos and may
 * unlock a GameJolt trophy, with the same once-only PlayerPrefs flag and login check as
 * ChallengeManager.
 */
using UnityEngine;
using GameJolt.API;

public class DeathTrigger : MonoBehaviour {
	
	public GameObject explosionParticles;
	public Transform startPos;
	
	void OnTriggerEnter (Collider other)
	{
		if(other.gameObject.tag != "Player")
		{
			Destroy(other.gameObject);
			GameObject.Find("Manager").GetComponent<Spawned_Exploded>().exploded = GameObject.Find("Manager").GetComponent<Spawned_Exploded>().exploded + 1;
			// The position can still be read after Destroy because Unity removes the object at the
			// end of the frame.
			Instantiate(explosionParticles, other.transform.position, Quaternion.identity);
		}
		if(other.gameObject.tag == "Player")
		{
			other.transform.position = new Vector3(startPos.position.x, startPos.position.y, startPos.position.z);

			var trophyID = 61390;
			if(PlayerPrefs.GetInt("GotTrophie" + trophyID) != 1 && PlayerPrefs.GetInt("PlayerLoggedIn") == 1)
			{
				GameJolt.API.Trophies.Unlock(trophyID, delegate(bool success) {
					if ( success )
					{
						Debug.Log("Success!");
						PlayerPrefs.SetInt("GotTrophie" + trophyID, 1);
					}
					else
					{
						Debug.Log("Something went wrong");
					}
				});
			}
		}
	}
}
