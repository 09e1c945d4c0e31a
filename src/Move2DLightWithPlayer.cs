using UnityEngine;

public class Move2DLightWithPlayer : MonoBehaviour {

	Transform myTransform;
	public KeepItRollingPlayer player;
	public float yDistance = 30f;

	// Use this for initialization
	void Start () {
		myTransform = transform;
	}
	
	// Update is called once per frame
	void Update () {

		// Places the light yDistance above and 20 units behind the player every frame.
		Vector3 pos = player.Position;
		
		pos.y += yDistance;
		pos.x -= 20;
		myTransform.position = pos;
		
	}
}
