/*
 * Holds one bomb or destructible object that is inside this trigger volume, so that Bomb.Explode
 * on the same parent can set that object's explode flag and carry the blast along. Entering sets
 * the reference and leaving clears it.
 */
using UnityEngine;

public class BombChainReaction : MonoBehaviour {
	public GameObject nearbyBomb;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter (Collider other)
	{
		if(other.gameObject.tag == "Destructible" ||
			other.gameObject.tag == "Destructible&Dragable" ||
			other.gameObject.tag == "BigBomb" ||
			other.gameObject.tag == "BigBomb&Dragable" ||
			other.gameObject.tag == "Nuke" ||
			other.gameObject.tag == "Nuke&Dragable" ||
			other.gameObject.tag == "MegaNuke" ||
			other.gameObject.tag == "MegaNuke&Dragable")
			nearbyBomb = other.gameObject;
	}
	
	/// <summary>
	/// Any listed tag leaving the volume clears the reference, even when the leaving object is not
	/// the one stored.
	/// </summary>
	void OnTriggerExit (Collider other)
	{
		if(other.gameObject.tag == "Destructible" ||
			other.gameObject.tag == "Destructible&Dragable" ||
			other.gameObject.tag == "BigBomb" ||
			other.gameObject.tag == "BigBomb&Dragable" ||
			other.gameObject.tag == "Nuke" ||
			other.gameObject.tag == "Nuke&Dragable" ||
			other.gameObject.tag == "MegaNuke" ||
			other.gameObject.tag == "MegaNuke&Dragable")
			nearbyBomb = null;
	}
}
