/*
 * Lets the player move scene objects with the left mouse button by casting a ray from the main
 * camera through the cursor. Update picks toggle mode, where each click grabs or drops, or hold
 * mode, where the object follows the cursor while the button is down. Grab stores the object, its
 * original layers and an offset, and Drag reuses that state each frame to place the object.
 */
using System;
using UnityEngine;

[Serializable]
public partial class PickObjectUp : MonoBehaviour
{
    public float grabDistance;
    public bool useToggleDrag;
    /// <summary>
    /// The object that gets moved; grabbedPart is the transform actually hit, and both are the same
    /// when the hit has no parent.
    /// </summary>
    Transform grabbed;
    Transform grabbedPart;
    int grabbedLayer;
    int grabbedPartLayer;
    Vector3 grabOffset;

    public PickObjectUp()
    {
        grabDistance = 10f;
    }

    public virtual void Update()
    {
        if (useToggleDrag)
            UpdateToggleDrag();
        else
            UpdateHoldDrag();
    }

    public virtual void UpdateToggleDrag()
    {
        // A click on a held object goes to Grab, which drops it, so one button both grabs and
        // releases.
        if (Input.GetMouseButtonDown(0))
            Grab();
        else if (grabbed)
            Drag();
    }

    public virtual void UpdateHoldDrag()
    {
        if (Input.GetMouseButton(0))
        {
            if (grabbed)
                Drag();
            else
                Grab();
        }
        else
        {
            // Layers are restored before the reference is cleared, otherwise the object would stay
            // on Ignore Raycast.
            if (grabbed)
            {
                grabbed.gameObject.layer = grabbedLayer;
                grabbedPart.gameObject.layer = grabbedPartLayer;
            }
            grabbed = null;
        }
    }

    public virtual void Grab()
    {
        if (grabbed)
        {
            grabbed.gameObject.layer = grabbedLayer;
            grabbedPart.gameObject.layer = grabbedPartLayer;
            grabbed = null;
            return;
        }

        RaycastHit hitInfo = new RaycastHit();
        Ray ray = UnityEngine.Camera.main.ScreenPointToRay(Input.mousePosition);

        if (Physics.Raycast(ray, out hitInfo))
        {
            // Only one parent level is climbed, so a hit child moves its direct parent as a whole.
            grabbed = grabbedPart = hitInfo.transform;
            if (grabbed.parent)
                grabbed = grabbed.parent.transform;

            // Holds the original layers so release can restore them.
            grabbedLayer = grabbed.gameObject.layer;
            grabbedPartLayer = grabbedPart.gameObject.layer;
            // Layer 2 is Unity's built-in Ignore Raycast layer, so later casts pass through the
            // held object, and the part of it that was hit, to the surface behind it.
            grabbed.gameObject.layer = 2;
            grabbedPart.gameObject.layer = 2;

            // This cast now passes through the object to the surface behind it; an object at
            // (0,1,0) over a floor hit at (0,0,0) gives offset (0,1,0), keeping its height above
            // whatever surface it is dragged over.
            if (Physics.Raycast(ray, out hitInfo))
                grabOffset = grabbed.position - hitInfo.point;
            else
            {
                // With no surface behind the object there is nothing to drag onto, so the grab is
                // undone.
                grabbed.gameObject.layer = grabbedLayer;
                grabbedPart.gameObject.layer = grabbedPartLayer;
                grabbed = null;
            }
        }
    }

    public virtual void Drag()
    {
        RaycastHit hitInfo = new RaycastHit();
        Ray ray = UnityEngine.Camera.main.ScreenPointToRay(Input.mousePosition);

        // Over empty space the object stays where it last was.
        if (Physics.Raycast(ray, out hitInfo))
            grabbed.position = hitInfo.point + grabOffset;
    }

    public virtual void Main()
    {
    }
}
