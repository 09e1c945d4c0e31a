/*
 * Ends the game when the player enters this trigger, first setting the player's velocity to 5
 * units per second to the left.
 */
using UnityEngine;

public class Catcher : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D coll)
    {
        if(coll.GetComponent<KeepItRollingPlayer>() != null)
        {
            coll.GetComponent<Rigidbody2D>().velocity = -Vector2.right * 5f;
            GameController.Instance.doGameOver();
        }
    }
	
}
