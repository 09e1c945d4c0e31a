/*
 * Stops the ball when its forward speed collapses, and in single-player also ends the game. Each
 * physics step compares the Rigidbody2D x velocity with the previous step's, but only after the
 * first three seconds.
 */
using UnityEngine;

public class KillIfLowSpeed : MonoBehaviour {

    [SerializeField]
    private float changeFactor;

    private Vector2 velocity;
    private Vector2 oldVelocity;
    private Rigidbody2D rigid;

    float startTime;

    [SerializeField]
    private float minimumSpeedToKill = 5f;
    // Use this for initialization
    void Start () {
        rigid = GetComponent<Rigidbody2D>();
        startTime = Time.time;
    }
	
	// Update is called once per frame
	void FixedUpdate () {
        float timeSinceStart = Time.time - startTime;
        if (rigid == null)
        {
            return;
        }
        velocity = rigid.velocity;

        if(timeSinceStart > 3f)
        {
            // The ball is stopped if x speed falls below changeFactor times last step's speed
            // while that was above minimumSpeedToKill, or if it falls under 0.1. For example,
            // changeFactor 0.5, old 10 and new 4 triggers.
            if (((velocity.x < (oldVelocity.x * changeFactor)) && oldVelocity.x > minimumSpeedToKill) || velocity.x < 0.1)
            {
                GetComponent<KeepItRollingPlayer>().stop();
                if (!GameObjectSingleton<NextGameMode>.Instance.Multiplayer)
                {
                    FindObjectOfType<GameController>().doGameOver();
                }
            }
        }
        // This is updated during the first three seconds too, so the first real check has a
        // baseline.
        oldVelocity = velocity;
    }
}
