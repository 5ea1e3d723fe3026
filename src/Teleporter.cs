/*
 * Teleports the Player-tagged object to spawnpoint after it stands in this trigger for one second,
 * playing sfx when the wait starts. Leaving early cancels the move. The character is found once at
 * Start, and RequireComponent makes sure an AudioSource exists.
 */
using UnityEngine;
using System.Collections;
using GameJolt;

[RequireComponent(typeof(AudioSource))]
[AddComponentMenu("AudioSource")]
public class Teleporter : MonoBehaviour {
    public GameObject character;
    public Transform spawnpoint;
    AudioSource source;
    public AudioClip sfx;

    void Start () {
        source = gameObject.GetComponent<AudioSource>();
        character = (GameObject.FindWithTag("Player"));
        source.clip = sfx;
    }

    void Update () {

    }

    void OnTriggerEnter (Collider other) {
        if(other.gameObject.tag == "Player")
        {
            // Started by name because StopCoroutine with a string only stops coroutines that were
            // started with that same string.
            StartCoroutine("Teleport");
            print("Starting Teleportation");
        }
    }

    void OnTriggerExit (Collider other) {
        if(other.gameObject.tag == "Player")
        {
            StopCoroutine("Teleport");
            print("Teleport Aborted");
        }
    }

    IEnumerator Teleport () {
        print ("Teleporting");
        source.Play();
        // WaitForSeconds counts scaled time, so the time scale slider changes this delay. Aborting
        // stops the move but not the sound already playing.
        yield return new WaitForSeconds(1);
        character.transform.position = spawnpoint.position;
        print ("Teleported");

        int trophyID = 61394;
        bool got = (PlayerPrefs.GetInt("GotTrophie" + trophyID) == 1);
        if (!got)
        if (PlayerPrefs.GetInt("PlayerLoggedIn") == 1)
                             GameJolt.API.Trophies.Unlock(trophyID, (success) => {
                                 if (success) {
                                     Debug.Log("Success!");
                                     PlayerPrefs.SetInt("GotTrophie" + trophyID, 1);
                                 } else {
                                     Debug.Log("Something went wrong");
                                 }
                             });
    }
}
