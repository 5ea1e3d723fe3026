/*
 * Creates a copy of ObjectToSpawn at this object's position with no rotation, either locally or
 * over the network. A single-player spawn of the ball prefab may unlock a trophy.
 */
using UnityEngine;
using GameJolt;

public class Spawner : MonoBehaviour {
    public GameObject ObjectToSpawn;
    public bool isMultiplayer;

    public void Spawn () {
        if (isMultiplayer == false) {
            // Compares the prefab asset's name, so renaming the prefab stops the trophy.
            if (ObjectToSpawn.name == "BouncyBall") {

                        int trophyID = 61391;
                        bool got = (PlayerPrefs.GetInt("GotTrophie" + trophyID) == 1);
                        if (!got)
                            if (PlayerPrefs.GetInt("PlayerLoggedIn")==1)
                                GameJolt.API.Trophies.Unlock(trophyID, (success) => {
                                    if (success) {
                                        Debug.Log("Success!");
                                        PlayerPrefs.SetInt("GotTrophie"+trophyID,1);
                                    } else {
                                        Debug.Log("Something went wrong");
                                    }
                                });
            }

  
        
            Instantiate (ObjectToSpawn, transform.position, Quaternion.identity);
        }
        if (isMultiplayer == true) {
            // Legacy networking with group 0, which creates the object on the connected peers.
            // This path never checks for the trophy.
            Network.Instantiate (ObjectToSpawn, transform.position, Quaternion.identity, 0);
        }
    }
}
