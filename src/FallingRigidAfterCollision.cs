/*
 * Holds objectToFall kinematic until the player touches it, then hands it to physics. With onExit
 * set, contact counts when the player leaves the trigger or collision. Otherwise it counts when
 * the player enters the trigger. Pool return makes it kinematic again, and the base class resets
 * its motion and pose.
 */
using UnityEngine;

public class FallingRigidAfterCollision : ResetRigidAfterAddedToPool {

    public bool onExit = true;
	// Use this for initialization
	void Start () {
        objectToFall.isKinematic = true;
	}
	
	void OnTriggerExit2D(Collider2D coll) {
		if (onExit) {
			TriggerCollision(coll);
		}
	}

	void OnCollisionExit2D(Collision2D coll) {
		if (onExit) {
			TriggerCollision(coll.collider);
		}
	}

	void OnTriggerEnter2D(Collider2D coll) {
		if (!onExit) {
			TriggerCollision(coll);
		}
	}

	void TriggerCollision(Collider2D coll) {
        // The collider must carry the player component and must not belong to objectToFall itself.
        if (coll != null
			 && coll.GetComponent<Rigidbody2D>() != objectToFall
			 && coll.GetComponent<KeepItRollingPlayer>() != null) {
            MakeNotKinematic();
        }
	}

    public void MakeNotKinematic() {
        objectToFall.isKinematic = false;
    }

    public override void onAddedObjectToPool()
    {
        // The kinematic state is restored first; the base class then zeroes velocity and restores
        // position and rotation.
        objectToFall.isKinematic = true;
        base.onAddedObjectToPool();
    }
}
