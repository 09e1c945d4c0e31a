/*
 * Links a player to at most one TrackingArrow at a time. ListenToArrow unsubscribes from any
 * previous arrow before subscribing to the new one. Each TimeToLiveChanged sets multiplayerBoost
 * to the seconds elapsed, and OnDied pushes the body left. RemoveArrow, also run on destroy,
 * unsubscribes so a surviving arrow stops calling this object.
 */
using UnityEngine;

public class TrackingArrowListener : MonoBehaviour
{
    private TrackingArrow cachedTrackingArrow;
    private KeepItRollingPlayer myPlayer;
    private void Awake()
    {
        myPlayer = GetComponent<KeepItRollingPlayer>();
    }

    public void ListenToArrow(TrackingArrow trackingArrow)
    {
        // A null arrow is ignored and the current subscription stays.
        if (trackingArrow != null)
        {
            RemoveArrow();
            cachedTrackingArrow = trackingArrow;
            cachedTrackingArrow.OnDied += KillWithVelocity;
            cachedTrackingArrow.TimeToLiveChanged += OnTTLChanged;
        }
    }

    void OnTTLChanged(int secondsLeft)
    {
        // Seconds elapsed: with 7 total and 4 left the boost is 3; a disabled arrow reports 7,
        // giving 0.
        myPlayer.multiplayerBoost = TrackingArrow.secondsTillDeath - secondsLeft;
    }

    public void RemoveArrow()
    {
        if (cachedTrackingArrow != null)
        {
            cachedTrackingArrow.OnDied -= KillWithVelocity;
            cachedTrackingArrow.TimeToLiveChanged -= OnTTLChanged;
            cachedTrackingArrow = null;
        }
    }

    public void KillWithVelocity()
    {
        // Replaces the current velocity outright with (-5, 0).
        GetComponent<Rigidbody2D>().velocity = -Vector2.right * 5;
    }

    private void OnDestroy()
    {
        RemoveArrow();
    }
}
