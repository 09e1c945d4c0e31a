/*
 * In single-player, pushes the ball rightward whenever its x speed falls below a floor that rises
 * with the distance CameraDistance reports. FixedUpdate recomputes the floor each step and starts
 * a coroutine that, after timeToKickIn seconds, adds force every physics step until the speed
 * reaches the floor.
 */
using UnityEngine;


public class MinimumVelocity : MonoBehaviour
{

    [SerializeField]
    private float currentMinimumVelocity;
    [SerializeField]
    private float HighestMinimumVelocity;
    [SerializeField]
    private float HighestDistanceToReachHighestMinimumVelocity;

    [SerializeField]
    private float currenVelocity;

    [SerializeField]
    private float acceleration;


    [SerializeField]
    private float timeToKickIn = 0.5f;

    private Rigidbody2D rigid;
    private CameraDistance cameraDistance;

    private bool runningRoutine;
    private bool active;

    // Use this for initialization
    private void Start ()
    {
        rigid = GetComponent<Rigidbody2D>();
        cameraDistance = FindObjectOfType<CameraDistance>();
        active = !GameObjectSingleton<NextGameMode>.Instance.Multiplayer;
	}
	
	// Update is called once per frame
	private void FixedUpdate ()
    {
        if (!active)
        {
            return;
        }
        if (rigid == null)
        {
            return;
        }
        // The floor grows linearly and then caps. For example, 50 points, HighestDistance 200 and
        // Highest 8 give 0.25 × 8 = 2; from 200 onward it stays 8.
        currentMinimumVelocity = Mathf.Clamp01(cameraDistance.PointsRelativeToDistance/HighestDistanceToReachHighestMinimumVelocity)*HighestMinimumVelocity;
        currenVelocity = rigid.velocity.x;
        // runningRoutine keeps a single routine alive; its loop reads the speed and floor fields
        // that FixedUpdate keeps refreshing.
        if (!runningRoutine)
        {
            if (currenVelocity < currentMinimumVelocity)
            {
                StopAllCoroutines();
                runningRoutine = true;
                StartCoroutine(SpeedingRoutine());
            }
        }
                
	}
    private System.Collections.IEnumerator SpeedingRoutine()
    {
        yield return new WaitForSeconds(timeToKickIn);
        while (currenVelocity < currentMinimumVelocity)
        {
            if(rigid == null)
            {
                yield break;
            }
            rigid.AddForce(Vector2.right * acceleration);
            yield return new WaitForFixedUpdate();
        }
        runningRoutine = false;
    }
}
