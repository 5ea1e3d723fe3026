/*
 * On right click, raycasts from this camera through the cursor. When the hit carries a
 * destructible or bomb tag, it destroys the object, spawns the particle prefab for that kind and
 * adds one to the exploded count on the Manager's Spawned_Exploded. Draggable variants of each tag
 * are handled the same way.
 */
using UnityEngine;

public class DestroyOnClick : MonoBehaviour {
	public int range;
	public GameObject explosionParticles;
	public GameObject explosionParticlesBig;
	public GameObject explosionParticlesNuke;
	public GameObject explosionParticlesMegaNuke;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(1))
		{
			Ray ray = GetComponent<Camera> ().ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit, range))
			{
				// Each tag pair maps to one prefab: plain destructibles to explosionParticles,
				// BigBomb to explosionParticlesBig, and Nuke and MegaNuke to their own prefabs.
				if(hit.collider.tag == "Destructible" ||
					hit.collider.tag == "Destructible&Dragable")
					{
						print(hit.transform.gameObject + " Destroyed");
						Destroy(hit.transform.gameObject);
						// Reading the position after Destroy works because Unity removes the
						// object at the end of the frame.
						Instantiate(explosionParticles, hit.transform.gameObject.transform.position, Quaternion.identity);
						GameObject.Find("Manager").GetComponent<Spawned_Exploded>().exploded = GameObject.Find("Manager").GetComponent<Spawned_Exploded>().exploded + 1;
					}
				// A collider has a single tag, so at most one of these branches runs per click.
				if(hit.collider.tag == "BigBomb" ||
					hit.collider.tag == "BigBomb&Dragable")
					{
						print(hit.transform.gameObject + " Destroyed");
						Destroy(hit.transform.gameObject);
						Instantiate(explosionParticlesBig, hit.transform.gameObject.transform.position, Quaternion.identity);
						GameObject.Find("Manager").GetComponent<Spawned_Exploded>().exploded = GameObject.Find("Manager").GetComponent<Spawned_Exploded>().exploded + 1;
					}
				if(hit.collider.tag == "Nuke" ||
					hit.collider.tag == "Nuke&Dragable")
					{
						print(hit.transform.gameObject + " Destroyed");
						Destroy(hit.transform.gameObject);
						Instantiate(explosionParticlesNuke, hit.transform.gameObject.transform.position, Quaternion.identity);
						GameObject.Find("Manager").GetComponent<Spawned_Exploded>().exploded = GameObject.Find("Manager").GetComponent<Spawned_Exploded>().exploded + 1;
					}
				if(hit.collider.tag == "MegaNuke" ||
					hit.collider.tag == "MegaNuke&Dragable")
					{
						print(hit.transform.gameObject + " Destroyed");
						Destroy(hit.transform.gameObject);
						Instantiate(explosionParticlesMegaNuke, hit.transform.gameObject.transform.position, Quaternion.identity);
						GameObject.Find("Manager").GetComponent<Spawned_Exploded>().exploded = GameObject.Find("Manager").GetComponent<Spawned_Exploded>().exploded + 1;
					}
			}
		}
	}
}
