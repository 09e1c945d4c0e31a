/*
 * Pro reward for the player trail. It sets trail maxTime to 10 and maxSpeed to 1, fires five
 * up-right impulses 0.2 s apart, waits 5 s, then restores the saved values.
 */
using System.Collections;
using UnityEngine;

public class SchweifProUpgrade : AbstractProUpgradeRewarder{

    PlayerTrail trail;

    public override void doProUpgradeReward()
    {
        trail = GetComponent<PlayerTrail>();
        if (trail != null)
        {
           StartCoroutine(addForceAndChangeSchweif());
        }

    }

    IEnumerator addForceAndChangeSchweif()
    {
        float mTime = trail.maxTime;
        float maxSpeed = trail.maxSpeed;
        trail.maxTime = 10;
        // With maxSpeed 1, the trail factor targets full as soon as horizontal speed exceeds
        // beginSpeed by 1.
        trail.maxSpeed = 1;
        for(int i = 0; i < 5; i++)
        {
            GetComponent<Rigidbody2D>().AddForce(((Vector3.up + Vector3.right) * 10f), ForceMode2D.Impulse);
            yield return new WaitForSeconds(0.2f);
        }
        yield return new WaitForSeconds(5f);
        trail.maxTime = mTime;
        trail.maxSpeed = maxSpeed;
    }
}
