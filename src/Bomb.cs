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
		// The bomb in range, if any, goes next; the last bomb of a chain has none left, and an
		// explosive block in range has no Bomb to pass it to.
		if (parent.GetComponent<BombChainReaction>().nearbyBomb &&
			parent.GetComponent<BombChainReaction>().nearbyBomb.GetComponent<Bomb>())
			parent.GetComponent<BombChainReaction>().nearbyBomb.GetComponent<Bomb>().explode = true;
		Destroy(parent);
    }
}
