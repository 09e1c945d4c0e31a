using UnityEngine;

public class DelayedBlinkingSprite : MonoBehaviour {

	SpriteRenderer spr;
	public int i;
	void Start () {
		spr = GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
		// Alpha follows |sin(t + i)|, so i offsets the blink phase between sprites.
		Color c = spr.color;
        c.a = Mathf.Abs(Mathf.Sin(Time.time + i));
        spr.color = c;
	}
}
