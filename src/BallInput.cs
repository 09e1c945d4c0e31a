/*
 * Turns one Rewired player's button presses into jump, boost, down, attack and powerup events, and
 * in single player also reads left-mouse swipes. Input is only read while time scale is above
 * zero. ActionReady gates firing: it is cleared after an event fires and set again only on a later
 * frame with none of jump, boost, down or attack pressed, so a held button fires once.
 * VibrationImpact rumbles the player's last used joystick in multiplayer.
 */
using System;
using Rewired;
using UnityEngine;

public class BallInput : MonoBehaviour {

    public MonoBehaviour behavior;

    private const string jump = "Jump";
    private const string down = "Down";
    private const string boost = "Boost";
    private const string attack = "Attack";
    private const string powerup = "FirePowerup";
    private bool JumpPressed = false;
    private bool DownPressed = false;
    private bool BoostPressed = false;
    private bool AttackPressed = false;
    private bool PowerupPressed = false;

    [SerializeField]
    private int playerId;
    private Player player;
    /// <summary>
    /// True when the next press may fire an event; cleared after each fired event and each finished
    /// or expired swipe.
    /// </summary>
    private bool ActionReady;
    private Vector2 screenSize;
    private float lastAxisDownTime;
    public event Action OnTriggerDown;

    public event Action OnTriggerJump;
    public event Action OnTriggerBoost;
    public event Action OnTriggerAttack;
    public event Action OnTriggerPowerup;

    /// <summary>
    /// maxSwipeTime is in real seconds; the two percentages are fractions of screen width and
    /// height, so 0.2 means a fifth of the screen.
    /// </summary>
    [SerializeField]
    public float maxSwipeTime = 0.5f;
    [SerializeField]
    public float minXSwipeScreenPercentage = 0.2f;
    [SerializeField]
    public float minYSwipeScreenPercentage = 0.2f;

    private Vector2 startPos;
    private float startTime;
    private bool swipeActive;
    private Joystick joystickWithVibration;
    private bool mouseEnabled;

    public int PlayerId { get { return playerId; } set { playerId = value; } }

    // Use this for initialization
    void Start() {
        screenSize.x = Screen.width;
        screenSize.y = Screen.height;

        if (!GameObjectSingleton<NextGameMode>.Instance.Multiplayer) {
            mouseEnabled = true;
        }
    }

    // Update is called once per frame
    void Update() {
        if (Time.timeScale > 0) {
            // The Rewired player is looked up each frame, so changing PlayerId takes effect on the
            // next frame.
            player = ReInput.players.GetPlayer(playerId);
            JumpPressed = player.GetButtonDown(jump);
            DownPressed = player.GetButtonDown(down);
            BoostPressed = player.GetButtonDown(boost);
            AttackPressed = player.GetButtonDown(attack);
            PowerupPressed = player.GetButtonDown(powerup);
        
            if (ActionReady) {
                // Buttons are checked in a fixed priority of jump, boost, down, attack, powerup;
                // only the first pressed one fires this frame.
                if (JumpPressed) {
                    if (OnTriggerJump != null) {
                        OnTriggerJump();
                    }
                    ActionReady = false;
                } else if (BoostPressed) {
                    if (OnTriggerBoost != null) {
                        OnTriggerBoost();
                    }
                    ActionReady = false;
                } else if (DownPressed) {
                    if (OnTriggerDown != null) {
                        OnTriggerDown();
                    }
                    ActionReady = false;
                } else if (AttackPressed) {
                    if (OnTriggerAttack != null) {
                        OnTriggerAttack();
                    }
                    ActionReady = false;
                } else if (PowerupPressed) {
                    if (OnTriggerPowerup != null) {
                        OnTriggerPowerup();
                    }
                    ActionReady = false;
                } else if (mouseEnabled) {
                    if (Input.GetMouseButtonDown(0)) {
                        swipeActive = true;
                        startPos = GetPercentagePointOnScreen(Input.mousePosition);
                        startTime = Time.realtimeSinceStartup;
                    } else if (swipeActive && Input.GetMouseButtonUp(0)) {
                        if (OnTriggerJump != null) {
                            OnTriggerJump();
                        }
                        ResetSwipe();
                    } else if (swipeActive && Input.GetMouseButton(0)) {
                        // Holds longer than maxSwipeTime, measured in unscaled time, cancel the
                        // swipe without an event.
                        if (Time.realtimeSinceStartup - startTime > maxSwipeTime) {
                            ResetSwipe();
                        } else {
                            // Screen y grows upward, so a positive value means the pointer moved
                            // down; e.g. from 0.6 to 0.35 gives 0.25, above 0.2, firing down.
                            float swipeAmountY = startPos.y - GetPercentagePointOnScreen(Input.mousePosition).y;
                            if (swipeAmountY > minYSwipeScreenPercentage) {
                                if (OnTriggerDown != null) {
                                    OnTriggerDown();
                                }
                                ResetSwipe();
                            } else {
                                float swipeAmountX = startPos.x - GetPercentagePointOnScreen(Input.mousePosition).x;
                                // Moving right makes this negative; from 0.3 to 0.55 gives -0.25,
                                // which passes -0.2 and fires boost. Down is tested before this.
                                if (swipeAmountX < -minXSwipeScreenPercentage) {
                                    if (OnTriggerBoost != null) {
                                        OnTriggerBoost();
                                    }
                                    ResetSwipe();
                                }
                            }
                        }
                    }
                }
            } else {
                // Re-arms only once none of these four buttons is pressed this frame.
                if (!JumpPressed && !BoostPressed && !DownPressed && !AttackPressed) {
                    ActionReady = true;
                }
            }
        }
    }

    /// <summary>
    /// Divides pixel coordinates by the screen size stored in Start, giving 0 to 1 across the
    /// screen.
    /// </summary>
    private Vector2 GetPercentagePointOnScreen(Vector2 input) {
        input.x /= screenSize.x;
        input.y /= screenSize.y;
        return input;
    }

    private void ResetSwipe() {
        swipeActive = false;
        ActionReady = false;
    }

    public void VibrationImpact(float force) {
        if (!GameObjectSingleton<NextGameMode>.Instance.Multiplayer) {
            return;
        }

        // Remembers the last active joystick, so after keyboard use the previous joystick still
        // vibrates.
        var lastController = player.controllers.GetLastActiveController();
        if (lastController is Joystick) {
            joystickWithVibration = lastController as Joystick;
        }

        if (joystickWithVibration != null && joystickWithVibration.supportsVibration) {
            Debug.Log(force);
            joystickWithVibration.SetVibration(force, force, .2f, .2f);
        }
    }
}
