/*
 * Detects near misses with a trigger circle larger than the ball. A solid obstacle is recorded
 * when it enters the ring ahead of the ball. If the ball really hits it, the player's
 * OnCollisionEnter event removes it from the list. When a collider that is still listed leaves the
 * ring, it counts as a near miss. A near miss plays a pitched sound whose volume scales with
 * speed. In single player it also shows bonus text, at most once every two seconds.
 */
using System.Collections.Generic;
using UnityEngine;

public class DetectCollidersInsideTrigger : MonoBehaviour {
    public CircleCollider2D realCircle;
    public KeepItRollingPlayer player;
    CircleCollider2D myCircle;
    List<Collider2D> colliders = new List<Collider2D>();

    Transform myTransform;
    public float closeRadius;

    AudioSource myAudio;
    public float maxVolume = 0.6f;
    public float maxVolumeSpeed = 60;

    SpecialBonusHUD specialBonusHud;

    public Vector2 entrySpeed;

    public Collider2D currColl;
    private float lastShow;

    private void Start()
    {
        specialBonusHud = FindObjectOfType<SpecialBonusHUD>();
        myTransform = transform;
        myCircle = GetComponent<CircleCollider2D>();
        // Width of the ring between the detection circle and the real ball, from the unscaled
        // radii: 1.5 - 0.5 gives 1.
        closeRadius = myCircle.radius - realCircle.radius;
        // Real hits take the collider off the list, so its later trigger exit is not counted as a
        // near miss.
        player.OnCollisionEnter += HandleOnCollisionEnter;
        myAudio = GetComponent<AudioSource>();
    }

    private void HandleOnCollisionEnter(Collider2D hitCollider) {
        colliders.Remove(hitCollider);
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        Transform otherTransform = coll.transform;
        float colliderZ = otherTransform.localEulerAngles.z;
        // A positive value means the collider's origin lies to the right of the ball in world x.
        float otherX = otherTransform.position.x - myTransform.position.x;
        // Only non-trigger colliders ahead of the ball, not named as ground pieces and turned by a
        // multiple of 90 degrees (to the nearest degree, as stored angles drift by a hair) are tracked.
        if (!coll.isTrigger && otherX > 0
            && !coll.name.Contains("Basis") && !coll.name.Contains("Boden") && !coll.name.Contains("Rampe")
            && Mathf.Round(colliderZ) % 90 == 0)
        {
            // Each new tracked collider overwrites entrySpeed with the player's velocity at the
            // moment of entry.
            entrySpeed = player.Velocity;
            colliders.Add(coll);
        }
    }

    void OnTriggerExit2D(Collider2D coll)
    {
        // Only colliders that passed the entry filters and were not hit since then count here.
        if (!coll.isTrigger && colliders.Contains(coll))
        {

            detectedCloseOne();
            colliders.Remove(coll);
        }
    }

    void detectedCloseOne()
    {
        Debug.Log("CLose one");
        if (myAudio != null) {
            // The pitch lands between 2.8 and 3.2.
            myAudio.pitch = 3 + Random.Range(-0.2f, 0.2f);
            // At speed 30 with maxVolumeSpeed 60 and maxVolume 0.6, the volume is 0.3.
            myAudio.volume = player.Velocity.magnitude / maxVolumeSpeed * maxVolume;
            myAudio.Play();
        }

        showBonusText();
    }

    private void showBonusText() {
        // lastShow starts at 0, so no text appears during the first two seconds of scaled game
        // time.
        if (Time.time - lastShow > 2) { 
            // The int overload yields 0, 1 or 2, which is appended to the localisation key.
            int index = Random.Range(0, 3);
            if (!GameObjectSingleton<NextGameMode>.Instance.Multiplayer)
            {
                specialBonusHud.showText(Loca.Get("ingameeffects/sb_close_one" + index), true);
            }
            // The timestamp is updated in multiplayer as well, so the two-second cooldown still
            // runs there.
            lastShow = Time.time;
        }
    }
}
