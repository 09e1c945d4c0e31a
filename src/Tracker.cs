/*
 * Points UI arrows at targets that lie outside a screen area. StartTracking creates an arrow per
 * call, parents it under pointerContainer, colours it, and hands it to the target's
 * TrackingArrowListener if there is one. Each Update projects every target to screen space and
 * clamps it into the rectangle set by the four boundary transforms. If the clamp lands on an edge,
 * the arrow is shown there, turned toward the target. Otherwise it is hidden. StopTracking
 * destroys every arrow for a target.
 */
using UnityEngine;
using System.Collections.Generic;

using System.Linq;

/// <summary>
/// Pairs one tracked target with its pointer; rotation keeps its last value while the pointer is
/// hidden and is reapplied every frame.
/// </summary>
[System.Serializable]
public class TrackingObject
{
    public Transform target;
    public Transform pointer;
    public Vector3 rotation = Vector3.zero;
    private bool visible = true;

    public TrackingObject(Transform _target, Transform _pointer)
    {
        target = _target;
        pointer = _pointer;
    }

    public bool Visible
    {
        get
        {
            return visible;
        }
        set
        {
            // Skips SetActive when the value is unchanged, so the pointer object is toggled only
            // on real changes.
            if (value == visible)
            {
                return;
            }

            visible = value;
            // For pointers made by StartTracking, this re-runs TrackingArrow's OnEnable or
            // OnDisable. The countdown therefore restarts each time the target leaves the area and
            // resets when it comes back.
            pointer.gameObject.SetActive(visible);
        }
    }
}

public class Tracker : GameObjectSingleton<Tracker>
{
    [SerializeField]
    private Transform upBoundary;
    [SerializeField]
    private Transform downBoundary;
    [SerializeField]
    private Transform leftBoundary;
    [SerializeField]
    private Transform rightBoundary;

    /// <summary>
    /// Taken from Camera.main in Start; Update depends on it.
    /// </summary>
    private Camera cam;

    [SerializeField]
    private TrackingArrow pointerPrefab;
    [SerializeField]
    private Transform pointerContainer;

    [SerializeField]
    private List<TrackingObject> trackingObjects = new List<TrackingObject>();

    protected override bool dontDestroyOnLoad
    {
        get
        {
            return false;
        }
    }

    /// <summary>
    /// Calling this twice for the same target creates two arrows; StopTracking removes them all. A
    /// null scheme keeps the prefab's colours.
    /// </summary>
    public void StartTracking(Transform target, ColorSchema scheme = null)
    {
        TrackingArrow arrowInstance = Instantiate(pointerPrefab);
        arrowInstance.transform.SetParent(pointerContainer);
        arrowInstance.ApplyColor(scheme);
        TrackingObject trackingObject = new TrackingObject(target, arrowInstance.transform);
        trackingObjects.Add(trackingObject);

        // Only targets with a TrackingArrowListener react to the arrow's countdown. The listener
        // drops any arrow it had before.
        var arrowListener = target.GetComponent<TrackingArrowListener>();
        if (arrowListener)
        {
            arrowListener.ListenToArrow(arrowInstance);
        }
    }

    public void StopTracking(Transform target)
    {
        // ToList copies the matches first, so the loop below can remove items from trackingObjects
        // without changing the sequence it iterates.
        List<TrackingObject> trackingObjectsOfTarget = trackingObjects.Where(t => t.target == target).ToList();
        if (trackingObjectsOfTarget == null)
        {
            return;
        }
        // A target that is not tracked gives an empty list, and nothing happens.
        foreach (var trackingObject in trackingObjectsOfTarget)
        {
            Destroy(trackingObject.pointer.gameObject);
            trackingObjects.Remove(trackingObject);
        }
    }

    private void Start()
    {
        cam = Camera.main;
    }

    private void Update()
    {
        foreach (var trackingObject in trackingObjects)
        {
            // The result is in screen pixels and is compared directly with the boundary
            // transforms' positions, so those boundaries are expected to sit in screen space.
            Vector3 world2screenpos = cam.WorldToScreenPoint(trackingObject.target.position);
            Vector3 clampPos = world2screenpos;

            clampPos.x = Mathf.Clamp(clampPos.x, leftBoundary.position.x, rightBoundary.position.x);
            clampPos.y = Mathf.Clamp(clampPos.y, downBoundary.position.y, upBoundary.position.y);

            // A clamped value equal to an edge means the target is on or beyond it. For example,
            // with left 0 and right 1080, x 1200 clamps to 1080 and shows the arrow at the right
            // edge, while a target strictly inside shows none.
            if (clampPos.x >= rightBoundary.position.x ||
               clampPos.x <= leftBoundary.position.x ||
               clampPos.y >= upBoundary.position.y ||
               clampPos.y <= downBoundary.position.y)
            {
                trackingObject.pointer.position = clampPos;
                trackingObject.rotation.z = RotationBetweenPoints(world2screenpos, clampPos);
                if (!trackingObject.Visible)
                {
                    trackingObject.Visible = true;
                }
            }
            else
            {
                if (trackingObject.Visible)
                {
                    trackingObject.Visible = false;
                }
            }
            // Applied every frame, even while hidden, so the arrow keeps its last direction.
            trackingObject.pointer.eulerAngles = trackingObject.rotation;
        }
    }

    /// <summary>
    /// Returns the angle in degrees of the vector from target to origin, minus 90 so that a pointer
    /// facing up points along it. For example, origin directly right of target gives 0 − 90 = −90,
    /// turning up to right.
    /// </summary>
    float RotationBetweenPoints(Vector3 origin, Vector3 target)
    {
        float dx = origin.x - target.x;
        float dy = origin.y - target.y;
        return (Mathf.Atan2(dy, dx) * 180f / Mathf.PI) - 90;
    }
}
