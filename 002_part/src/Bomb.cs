using UnityEngine;

public class Bomb : MonoBehaviour {
	public int trophyID;
	public GameObject explosionParticles;
	public GameObject parent;

	[HideInInspector]
	public bool explode;


	void Update () {
		if(explode)
                    Explode();
	}

    /// <summary>
    /// The nearby bomb is flagged rather than exploded directly, so the chain advances one link per
    /// frame through Update.
    /// </summary>
    void Explode(){
        print(gameObject.name + " Destroyed");
		Instantiate(explosionParticles, transform.position, Quaternion.identity);
		// Throws if no bomb is in range, because nearbyBomb is then null.
		parent.GetComponent<BombChainReaction>().nearbyBomb.GetComponent<Bomb>().explode = true;
		Destroy(parent);
    }
}
