/*
 * Spawns PreSpawn objects one at a time through the sibling Spawner, spaced spawnTime seconds
 * apart, and counts each one in the PreSpawned tally.
 */
using UnityEngine;
using System.Collections;

public class AutoSpawn : MonoBehaviour {

    public float spawnTime = 0.005f;

    private int spawned;
    public int PreSpawn;

    private Spawner spawner;

    void Awake()
    {
        spawner = gameObject.GetComponent<Spawner>();
    }

	// Use this for initialization
	void Start () {
        StartCoroutine("MyAutoSpawn");
	}

    IEnumerator MyAutoSpawn()
    {
        // Each run spawns once and then starts a fresh run. With PreSpawn 3, three runs spawn and
        // the fourth ends the chain without spawning.
        if (spawned >= PreSpawn)
        {
            StopCoroutine("MyAutoSpawn");
        }
        else
        {
            yield return new WaitForSeconds(spawnTime);
            spawner.Spawn();
            spawned++;
            GameObject.Find("prespawned").GetComponent<PreSpawned>().prespawned++;
            StartCoroutine("MyAutoSpawn");
        }
    }

}
