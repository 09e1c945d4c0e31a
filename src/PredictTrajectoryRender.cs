/*
 * Draws the ball's predicted path in the LineRenderer on every physics step. Starting from the
 * current position and velocity, it takes numOfPoints explicit Euler steps across
 * secondsToPredict. Each step's acceleration is gravity plus JumpOnTap's constant force.
 */
using UnityEngine;

[RequireComponent(typeof(LineRenderer))]
public class PredictTrajectoryRender : MonoBehaviour {

	LineRenderer line;
	public int numOfPoints = 5;
	public float secondsToPredict = 4;
	public Rigidbody2D targetToPredict;
	public JumpOnTap playerForce;

	public bool searchComponents;
	// Use this for initialization
	void Start () {
		if (searchComponents) {
			// Uses the first JumpOnTap found and that object's Rigidbody2D.
			playerForce = FindObjectOfType(typeof(JumpOnTap)) as JumpOnTap;
			targetToPredict = playerForce.GetComponent<Rigidbody2D>();
		}
		line = GetComponent<LineRenderer>();
		line.SetVertexCount(numOfPoints);
	}
	
	void FixedUpdate () {

		if (targetToPredict == null) {
			return;
		}

		var vel = targetToPredict.velocity;
		// With 4 seconds and 5 points, each step is 0.8 seconds.
		var step = secondsToPredict / numOfPoints;
		var position = targetToPredict.position;
		for (int i = 0; i < numOfPoints; i++) {

			// Position advances before velocity, so the first vertex already lies one step ahead
			// of the ball.
			position = position + vel * step;

			vel = vel + (Physics2D.gravity + playerForce.ConstantAddedForce) * step;

			line.SetPosition(i, position);
                    
		}

		 
	}
}
