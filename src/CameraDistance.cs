/*
 * Tracks how far this object has moved along x since Start, updated each frame, and gives offsets
 * from it to other transforms.
 */
using UnityEngine;

public class CameraDistance : MonoBehaviour
{
    public float PointsRelativeToDistance;

    private Vector2 startingPosition;
    private Transform myTransform;

    public Vector3 Position { get { return myTransform.position; } }

	void Start ()
    {
        myTransform = transform;
        startingPosition = myTransform.position;
    }
	
    public Vector3 distanceFrom(Transform other)
    {
        return other.position - myTransform.position;
    }

	void Update () {
        PointsRelativeToDistance = myTransform.position.x - startingPosition.x;
    }
}
