/*
 * Moves the ball on input, in the orientation of the map. A jump input spends one token and
 * applies an upward impulse. A down input spends one token, or uses a single free push per
 * grounded period, and applies a stronger downward impulse. Every physics step also adds a
 * constant pull along the map's down. The OnGrounded event from TokenBank resets the free push and
 * the jump counter.
 */
using System;
using UnityEngine;

public class JumpOnTap : MonoBehaviour {


	public bool isActive = true;
	public float force = 1;
	public Rigidbody2D rigidToJump;
	Transform ground;
	public bool isJumping;
	public bool isDoubleJumping;

	public AudioSource jumpAudio;

	BallInput ballInput;
	TokenBank tokenBank;

	public event Action StartsJump;
	public event Action StartsDoubleJump;
	public event Action<int> StartsJumpp;

	public int jumpedAmount = 0;

	private void OnEnable() {
		tokenBank = GetComponent<TokenBank>();
		tokenBank.OnGrounded += OnGrounded;

		ballInput = GetComponent<BallInput>();
		ballInput.OnTriggerJump += this.HandleOnJump;
		ballInput.OnTriggerDown += HandleOnSwipeDown;
		

		// All forces follow the MapHolder transform's axes rather than world axes; the scene must
		// contain a MapHolder.
		ground = FindObjectOfType<MapHolder>().transform;
	}

	private void OnDisable() {
		if(tokenBank != null) {
			tokenBank.OnGrounded -= OnGrounded;
		}

		if(ballInput != null) {
			ballInput.OnTriggerJump -= HandleOnJump;
			ballInput.OnTriggerDown -= HandleOnSwipeDown;
		}
	}

	bool swipeddown = false;
	public bool Swipeddown { get { return swipeddown; } set {swipeddown = value;}}

	private void HandleOnSwipeDown() {
		// A token is spent first when available; only without one is the free push used, and after
		// that the input is ignored until grounded.
		bool spentToken = tokenBank.TryToSpendTokens(1);
		if (!spentToken) {
			if (!swipeddown) swipeddown = true;
			else return;
		}

		ForceDown();
	}
	public void ForceDown() {
		// With force 1, this is an impulse of (0.01, -2.6) in the map's frame.
		rigidToJump.AddForce(((-ground.up * 1.3f * 2 + ground.right * 0.01f) * force), ForceMode2D.Impulse);	
	}
	

	private void HandleOnJump() {

		if(!tokenBank.TryToSpendTokens(1)) { return; }

		Jump();
	}

	public Vector2 ConstantAddedForce { get; private set; }

	private void FixedUpdate() {
		// Recomputed every physics step, for example 0.5 along the map's down when force is 1; the
		// trajectory and star code read this value.
		ConstantAddedForce = -ground.up * force/2;
		if (rigidToJump != null) {
			rigidToJump.AddForce(ConstantAddedForce, ForceMode2D.Force);
		}
	}

	private void Jump() {

		// Counts jumps since the last grounding and is passed to StartsJumpp.
		jumpedAmount++;
		rigidToJump.AddForce(((ground.up + ground.right * 0.01f) * force), ForceMode2D.Impulse);

		if(StartsJumpp != null) {
			StartsJumpp(jumpedAmount);
		}

		if(jumpAudio != null) {
			// With 2 tokens spent, the pitch is 1.0 before the random 0.9 to 1.1 factor.
			jumpAudio.pitch = 0.5f + 0.25f * tokenBank.TokensCurrentlySpent;
			jumpAudio.pitch *= UnityEngine.Random.Range(0.9f, 1.1f);
			jumpAudio.Play();
		}

	}

	void OnGrounded() {
		swipeddown = false;
		jumpedAmount = 0;
	}
}
