/*
 * Lets the player drag tagged objects with the left mouse button. A press raycasts from this
 * camera and, on a draggable hit, records the object's depth and grab offset and turns off
 * gravity. Holding keeps the object under the cursor at that depth. Release restores gravity and
 * rotation. The hit field carries the grabbed object between frames.
 */
using UnityEngine;

public class CamDragAndDrop : MonoBehaviour {
	public int range;
	/// <summary>
	/// Kept across frames so that hold and release act on the object picked at the press; a missed
	/// raycast leaves its collider null.
	/// </summary>
	RaycastHit hit;
	public GameObject player;
	public GameObject playerCam;
	Vector3 screenPoint;
	Vector3 offset;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0))
		{	
			Ray ray = GetComponent<Camera> ().ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray, out hit, range))
			{
				if(hit.collider.tag == "Dragable" ||
					hit.collider.tag == "Destructible&Dragable" ||
					hit.collider.tag == "BigBomb&Dragable" ||
					hit.collider.tag == "Nuke&Dragable" ||
					hit.collider.tag == "MegaNuke&Dragable")
				{
					screenPoint = Camera.main.WorldToScreenPoint(hit.transform.gameObject.transform.position);
					// The offset keeps the grab point under the cursor: if the centre sits 0.5 to
					// the right of the clicked point, it stays 0.5 to the right while dragged.
					offset = hit.transform.gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));			
					hit.transform.gameObject.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
					hit.transform.gameObject.GetComponent<Rigidbody>().useGravity = false;
				}
			}
		}
		
		if(Input.GetMouseButton(0) && hit.collider != null)
		{
			if(hit.collider.tag == "Dragable" ||
				hit.collider.tag == "Destructible&Dragable" ||
				hit.collider.tag == "BigBomb&Dragable" ||
				hit.collider.tag == "Nuke&Dragable" ||
				hit.collider.tag == "MegaNuke&Dragable")
			{
				Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
				Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint)+offset;
				print(hit.transform.gameObject + " Clicked on.");
				// The object takes the player's facing, and physics rotation is frozen while it is
				// held so it keeps that facing.
				hit.transform.rotation = player.GetComponent<Transform> ().rotation;
                                hit.transform.gameObject.GetComponent<Rigidbody>().freezeRotation = true;
                                hit.transform.gameObject.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
				hit.transform.position = curPosition;
			}
		}
		
		if(Input.GetMouseButtonUp(0) && hit.collider != null)
		{
			if(hit.collider.tag == "Dragable" ||
				hit.collider.tag == "Destructible&Dragable" ||
				hit.collider.tag == "BigBomb&Dragable" ||
				hit.collider.tag == "Nuke&Dragable" ||
				hit.collider.tag == "MegaNuke&Dragable")
			{
				hit.transform.gameObject.GetComponent<Rigidbody>().useGravity = true;
				hit.transform.gameObject.GetComponent<Rigidbody>().freezeRotation = false;
				// Zeroing velocity on release means the object falls from rest.
				hit.transform.gameObject.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
			}
		}
	}
}
