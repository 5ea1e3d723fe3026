using System;
using UnityEngine;

[Serializable]
public partial class PickObjectUp : MonoBehaviour
{
    public float grabDistance;
    public bool useToggleDrag;
    Transform grabbed;
    int grabLayerMask;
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
            if (grabbed)
                grabbed.gameObject.layer = grabLayerMask;
            grabbed = null;
        }
    }

    public virtual void Grab()
    {
        // A click while holding releases the object, which is how toggle mode drops it.
        if (grabbed)
        {
            grabbed.gameObject.layer = grabLayerMask;
            grabbed = null;
            return;
        }

        RaycastHit hitInfo = new RaycastHit();
        Ray ray = UnityEngine.Camera.main.ScreenPointToRay(Input.mousePosition);

        if (Physics.Raycast(ray, out hitInfo))
        {
            grabbed = hitInfo.transform;
            // Only one parent level is climbed.
            if (grabbed.parent)
                grabbed = grabbed.parent.transform;

            // Holds the original layer so release can restore it.
            grabLayerMask = grabbed.gameObject.layer;
            // Layer 2 is Unity's built-in Ignore Raycast layer, so later casts pass through the
            // held object to the surface behind it.
            grabbed.gameObject.layer = 2;

            // With nothing behind the object, the grab is undone.
            if (Physics.Raycast(ray, out hitInfo))
                grabOffset = grabbed.position - hitInfo.point;
            else
            {
                grabbed.gameObject.layer = grabLayerMask;
                grabbed = null;
            }
        }
    }

    public virtual void Drag()
    {
        RaycastHit hitInfo = new RaycastHit();
        Ray ray = UnityEngine.Camera.main.ScreenPointToRay(Input.mousePosition);

        if (Physics.Raycast(ray, out hitInfo))
            grabbed.position = hitInfo.point + grabOffset;
    }

    public virtual void Main()
    {
    }
}
