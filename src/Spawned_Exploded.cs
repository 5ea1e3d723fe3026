/*
 * Shows the spawned and exploded counters, which other code raises, in UI Text objects named
 * "spawned" and "exploded". It checks two trophy thresholds every frame. Both named objects must
 * exist, because they are looked up by name each frame.
 */
using UnityEngine;
using GameJolt;
using UnityEngine.UI;

public class Spawned_Exploded : MonoBehaviour {
    public int spawned;
    public int exploded;

    void Start () {
        spawned = 0;
        exploded = 0;
    }
	
	void Update () {
        GameObject.Find("spawned").GetComponent<Text>().text = "Blocks/Bombs Spawned: " + spawned;
        GameObject.Find("exploded").GetComponent<Text>().text = "Bombs Exploded: " + exploded;
    // Unlocking follows the same PlayerPrefs flag pattern as the other trophies. The flag is set
    // only in the success callback, so while the threshold holds and no success has been stored,
    // Unlock is requested again every frame.
    if (spawned >= 300) {

                        int trophyID = 61392;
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

    if (exploded >= 100) {

                        int trophyID = 61393;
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
    }
}
