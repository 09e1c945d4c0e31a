/*
 * Drives the rolling ball's physics body. It kicks the body rightward on start, records the
 * highest horizontal speed reached, forwards collisions as an event, and reports speed as a
 * fraction of a given maximum. stop() ends the run: it disables input and jumping, detaches the
 * camera focus, raises OnDied, then removes the trail and the Rigidbody2D.
 */
using System;
using UnityEngine;

public class KeepItRollingPlayer : MonoBehaviour
{
    public Transform ForwardFocus;
    private bool doStop;
    private float maxXSpeed;
    private Transform myTransform;
    private Rigidbody2D rigid;
    internal int multiplayerBoost;

    public bool DoStop => doStop;

    /// <summary>
    /// The null check matters once stop() has destroyed the body; after that, readers see zero
    /// velocity instead of an error.
    /// </summary>
    public Vector2 Velocity => rigid == null ? Vector2.zero : rigid.velocity;
    public Vector3 Position => myTransform.position;

    public event Action<Collider2D> OnCollisionEnter;
    public float getMaxXSpeed()
    {
        return maxXSpeed;
    }

    public event Action<KeepItRollingPlayer> OnDied;

    // Use this for initialization
    private void Start()
    {
        rigid = GetComponent<Rigidbody2D>();
        myTransform = transform;
        rigid.AddForce(Vector2.right * 10, ForceMode2D.Impulse);
    }

    // Update is called once per frame
    private void Update()
    {
        // maxXSpeed only ever grows from its starting 0, so leftward motion is never recorded.
        if (Velocity.x > maxXSpeed) maxXSpeed = Velocity.x;
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (OnCollisionEnter != null) OnCollisionEnter(collision.collider);
    }

    /// <summary>
    /// Example: an x velocity of 50 against maxSpeed 100 gives 0.5, and leftward motion gives 0.
    /// The result is not capped at 1, so 150 gives 1.5.
    /// </summary>
    public float calculateFactorAgainstMaxSpeed(float maxSpeed, bool alsoY = false)
    {
        if (alsoY)
            return Mathf.Max(0, Velocity.magnitude / maxSpeed);
        return Mathf.Max(0, Velocity.x / maxSpeed);
    }

    public void stop()
    {
        doStop = true;

        var inputScript = GetComponent<BallInput>();
        if (inputScript != null)
            inputScript.VibrationImpact(0.5f);

        GetComponent<JumpOnTap>().isActive = false;
        GetComponent<BallInput>().enabled = false;
        var focus = GetComponentInChildren<FocusPointSpawner>();

        if (focus != null)
            focus.RemoveFromCamera();

        // OnDied fires before the trail and the body are destroyed.
        if (OnDied != null) OnDied(this);

        Destroy(GetComponent<PlayerTrail>());
        Destroy(rigid);
    }
}
