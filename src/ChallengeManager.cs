/*
 * Once five blocks are placed, spawns the reward and resets the count, then asks GameJolt to
 * unlock a trophy if the player is logged in and the trophy is not yet recorded as unlocked.
 */
using UnityEngine;
using GameJolt.API;

public class ChallengeManager : MonoBehaviour {
	
	public int blocksPlaced;
	public GameObject rewardObject;

	void Update () 
	{
		if(blocksPlaced == 5)
		{
			Instantiate(rewardObject, gameObject.transform.position, Quaternion.identity);
			blocksPlaced = 0;

			var trophyID = 61389;
			if(PlayerPrefs.GetInt("GotTrophie" + trophyID) != 1 && PlayerPrefs.GetInt("PlayerLoggedIn") == 1)
			{
				GameJolt.API.Trophies.Unlock(trophyID, delegate(bool success) {
					if ( success )
					{
						Debug.Log("Success!");
						// The local flag is set only on success, so a failed unlock is tried again
						// the next time.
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
