/*
 * In the editor, draws a red gizmo line drawLength long along the selected object's forward axis.
 */
using UnityEngine;

public class DrawRay : MonoBehaviour {
	public int drawLength;
	
	void OnDrawGizmosSelected ()
	{
		Gizmos.color = Color.red;
		Vector3 direction = transform.TransformDirection (Vector3.forward) * drawLength;
		Gizmos.DrawRay (transform.position, direction);
	}
}
