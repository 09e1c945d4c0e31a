/*
 * Trigger pad that sets any entering rigidbody's velocity along this object's right axis. The new
 * speed is at least accelerationImpulse.
 */
using UnityEngine;

public class AccelerateHardSpecial : MonoBehaviour {

	public float accelerationImpulse = 20f;

	public bool addToCurrentVel = false;

	void OnTriggerEnter2D(Collider2D coll)
    {
        Rigidbody2D coll_rigid = coll.GetComponent<Rigidbody2D>();
        if (coll_rigid != null)
        {
            float currVel = coll_rigid.velocity.magnitude;
            // With an impulse of 20 and a current speed of 15, the speed becomes 20, or 35 when
            // addToCurrentVel is set.
            coll_rigid.velocity = transform.right * Mathf.Max(accelerationImpulse, currVel + (addToCurrentVel ? accelerationImpulse : 0));
        }
    }
}
