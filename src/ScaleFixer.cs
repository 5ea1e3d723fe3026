/*
 * Once at start, forces this object's local scale to fixedSize and clears its local rotation.
 */
using UnityEngine;

public class ScaleFixer : MonoBehaviour {
    public Vector3 fixedSize;

    void Start () {
        transform.localScale = fixedSize;
        transform.localRotation = Quaternion.identity;
    }
}
