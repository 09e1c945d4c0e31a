using UnityEngine;
using Com.LuisPedroFonseca.ProCamera2D;

/// <summary>
/// Keeps a camera focus ahead of the car, led by its velocity, so ProCamera2D looks where the car
/// is heading.
/// </summary>
public class FocusPoint : MonoBehaviour {

	/// <summary>
	/// The target car
	/// </summary>
	[SerializeField]
	private Transform target;

	/// <summary>
	/// The foucs transform for the camera.
	/// </summary>
	[SerializeField]
	private Transform focus;

	/// <summary>
	/// The focus target position.
	/// </summary>
	private Vector3 focusTargetPosition;

	/// <summary>
	/// The bse transformation of the car.
	/// </summary>
	[SerializeField]
	private float baseXDistance;

	/// <summary>
	/// The x transformation multiple.
	/// </summary>
	[SerializeField]
	private float xMultiple;

	/// <summary>
	/// The y transformation multiple.
	/// </summary>
	[SerializeField]
	private float yMultiple;

	/// <summary>
	/// The factor that controlls how easy the point moves. Higher is more easy, add 0.01 for each higher whole number
	/// </summary>
	[SerializeField]
	private float lerpFactor = 0.5f;

	private ProCamera2D cam;

	private Rigidbody2D rigid;

	/// <summary>
	/// Gets or sets the target. Sets up camera and rigid body when set with the result
	/// </summary>
	/// <value>The target.</value>
	public Transform Target
	{
		get{ return target; }

		// Target needs a Rigidbody2D or Update does nothing. Each set adds focus to the first
		// ProCamera2D found again.
		set
		{
			target = value;
			rigid = target.GetComponent<Rigidbody2D> ();
			cam = FindObjectOfType<ProCamera2D> ();
			cam.AddCameraTarget (focus);
		}
	}

	/// <summary>
	/// The foucs transform for the camera.
	/// </summary>
	public Transform Focus
	{
		get{ return focus; }
		set{ focus = value; }
	}

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{

		if (target != null && rigid != null) {
			
			// The offset below goes into focus.localPosition, so it is relative to focus's parent.
			transform.position = target.position;


			Vector2 targetVelocity = rigid.velocity;
			// Velocity (10,4), xMultiple 0.5, baseXDistance 2, yMultiple 0.5 gives (7,2). Since y
			// is positive the whole vector is halved to (3.5,1).
			targetVelocity.x = targetVelocity.x * xMultiple + baseXDistance;
			targetVelocity.y *= yMultiple;

			//we limit the jumping
			if (targetVelocity.y > 0)
				targetVelocity /= 2;


			focusTargetPosition = targetVelocity;

			//and move the focus to the target point
			Vector3 difference = focusTargetPosition - focus.localPosition;
			Vector3 newPosition = focus.localPosition;
			// Each frame covers lerpFactor×deltaTime of the gap: 0.5 at 60 fps closes about 0.83%.
			newPosition += difference * lerpFactor * Time.deltaTime;
			focus.localPosition = newPosition;

		}
	}

	/// <summary>
	/// Removes the focus 
	/// </summary>
	public void RemoveFromCamera()
	{
		//remove to avoid camera problems on car destroy
		if(cam!=null)
			cam.RemoveCameraTarget (focus);
	}
}
