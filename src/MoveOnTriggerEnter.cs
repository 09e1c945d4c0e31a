/*
 * Tweens objectToMove to the world position of destination when the player touches this object.
 * With onExit set, that happens when the player leaves the trigger or collision. Otherwise it
 * happens when the player enters the trigger. Start captures the local position and rotation, and
 * pool return restores them.
 */
using UnityEngine;

public class MoveOnTriggerEnter : IObjectAddedToPool {

    public Transform destination;
    public Transform objectToMove;
    public GoEaseType easeType;

    private Vector3 initalLocalPosition;
    private Vector3 initalLocalEulers;

    public bool onExit = true;

    public float movementTime = 0.1f;
    // Use this for initialization
    void Start()
    {
        initalLocalPosition = objectToMove.localPosition;
        initalLocalEulers = objectToMove.localEulerAngles;
    }

    void OnTriggerExit2D(Collider2D coll)
    {
        if (onExit) {
            TriggerCollision(coll);
        }
    }

    void OnCollisionExit2D(Collision2D coll)
    {
        if (onExit) {
            TriggerCollision(coll.collider);
        }
    }

    void OnTriggerEnter2D(Collider2D coll) {
        if (!onExit) {
            TriggerCollision(coll);
        }
    }

    void TriggerCollision(Collider2D coll)
    {
        // The collider must carry the player component and must not be objectToMove itself.
        if (coll != null
             && coll.transform != objectToMove
             && coll.GetComponent<KeepItRollingPlayer>() != null)
        {
            Move();
        }
    }

    public void Move() {
        // destination.position is read when the move starts, so the tween targets the
        // destination's world position at that moment.
        Go.to(objectToMove, movementTime, new GoTweenConfig().position(destination.position)
                                                  .setEaseType(easeType));
    }

    #region implemented abstract members of IObjectAddedToPool

    public override void onAddedObjectToPool() {
        // Restores the local pose captured in Start.
        objectToMove.transform.localPosition = initalLocalPosition;
        objectToMove.transform.localEulerAngles = initalLocalEulers;
    }

    #endregion

}
