/*
 * Escape toggles between a locked, hidden cursor and a free, visible one. The chosen state starts
 * locked and is applied again every frame.
 */
using UnityEngine;

public class CursorLocker : MonoBehaviour {
	
	bool mouseLocked;

	// Use this for initialization
	void Start () {
		Cursor.lockState = CursorLockMode.Locked;
		Cursor.visible = false;
		mouseLocked = true;
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			mouseLocked = !mouseLocked;
		}
		
		if(mouseLocked == true)
		{
			Cursor.lockState = CursorLockMode.Locked;
			Cursor.visible = false;
		}else
		{
			Cursor.lockState = CursorLockMode.None;
			Cursor.visible = true;
		}
	}
}
