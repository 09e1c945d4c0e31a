/*
 * Converts points between a transform's local and world space using its world position and
 * rotation, but ignores scale, unlike TransformPoint and InverseTransformPoint.
 */
using UnityEngine;

public static class TransformExtensions
{
    public static Vector3 TransformPointUnscaled(this Transform transform, Vector3 position)
    {
        var localToWorldMatrix = Matrix4x4.TRS(transform.position, transform.rotation, Vector3.one);
        // At position (1,0,0) with no rotation and scale 2, local (1,0,0) maps to (2,0,0), where
        // TransformPoint gives (3,0,0).
        return localToWorldMatrix.MultiplyPoint3x4(position);
    }


    public static Vector3 InverseTransformPointUnscaled(this Transform transform, Vector3 position)
    {
        var worldToLocalMatrix = Matrix4x4.TRS(transform.position, transform.rotation, Vector3.one).inverse;
        return worldToLocalMatrix.MultiplyPoint3x4(position); ;
    }
}
