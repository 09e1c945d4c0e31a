/*
 * Converts between positions and heading angles in degrees under one convention: 0 faces +Y (or +Z
 * when topDown is set), angles grow toward +X, and results are normalized into [0, 360) by
 * ClampRotation360.
 */
using UnityEngine;

public class RotationMath : MonoBehaviour {

	public static float RotationBetweenPoints(Vector3 origin, Vector3 target, bool topDown = false) {

		Vector3 finalTarget = target - origin;
        if (!topDown) {
            // A target straight up (0,1) gives Atan2(1, 0) = 90, minus 90 is 0; a target to the
            // right (1,0) gives 180 - 90 = 90.
            return ClampRotation360(Mathf.Atan2(finalTarget.y, -finalTarget.x) * 180 / Mathf.PI - 90);
        }
        else {
            return ClampRotation360(Mathf.Atan2((finalTarget.z), -finalTarget.x) * 180 / Mathf.PI - 90);
        }
	}

	public static Vector3 VectorFromAngle(float angle, float strength, bool topDown = false) {
			
		Vector3 moveVector = Vector3.zero;

		angle *= Mathf.Deg2Rad;

		// Dividing by strength makes larger values give shorter vectors; angle 90 with strength 2
		// yields (0.5, ~0).
		moveVector.x = Mathf.Sin(angle) / strength;

        if (!topDown)
        {
            moveVector.y = Mathf.Cos(angle) / strength;
        }
        else
        {
            moveVector.z = Mathf.Cos(angle) / strength;
        }
		
		return moveVector;
	}

	public static float ClampRotation360(float rotation) {

		while (rotation < 0) {
			rotation += 360;
		}
		
		while (rotation >= 360) {
			rotation -= 360;
		}
		
		return rotation;

	}

}
