/*
 * When E is pressed, raycasts from this camera through the cursor and calls ButtonScript.Spawn on
 * a hit collider tagged Button, which must carry that component.
 */
using UnityEngine;

public class ClickButton : MonoBehaviour {
	public int range;
	RaycastHit hit;

	void Update ()
	{
		if(Input.GetKeyDown(KeyCode.E))
		{
			Ray ray = GetComponent<Camera> ().ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray, out hit, range))
			{
				if(hit.collider.tag == "Button")
				{
					print(hit.transform.gameObject + " Clicked");
					hit.transform.gameObject.GetComponent<ButtonScript>().Spawn();
				}
			}
		}
	}
}
