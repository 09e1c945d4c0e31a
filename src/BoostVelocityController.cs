/*
 * Spends one token per boost or attack and pushes the rigidbody with an impulse, then a coroutine
 * eases horizontal speed back to what it was before the push. Boost pushes along the ground's
 * right direction, and attack pushes toward the closest KeepItRollingPlayer ahead within
 * attackRange. BallInput events drive both. The dampening flag blocks new boosts and attacks until
 * the easing ends, and available can switch them off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BoostVelocityController : MonoBehaviour
{
    public bool available = true;

    [SerializeField]
    private float dampeningDuration = 1f;
    [SerializeField]
    private float attackDampeningDuration = .3f;
    [SerializeField]
    private float attackRange = 6f;

    private Vector2 originalVelocity;
    private Vector2 boostedVelocity;
    [SerializeField]
    private AudioSource boostAudio;

    private JumpOnTap jumpOnTap;
    private TokenBank tokenBank;
    private BallInput ballInput;
    private Rigidbody2D rigid;
    private Transform ground;
    private float force;
    private bool dampening;

    void Start ()
    {
        rigid = GetComponent<Rigidbody2D>();
        ballInput = GetComponent<BallInput>();
        jumpOnTap = GetComponent<JumpOnTap>();
        tokenBank = GetComponent<TokenBank>();
        // The ground's right vector sets the boost direction, so boosts follow the map's rotation.
        ground = FindObjectOfType<MapHolder>().transform;
        // Impulses are scaled from JumpOnTap's force.
        force = jumpOnTap.force;
        ballInput.OnTriggerBoost += HandleOnBoost;
        ballInput.OnTriggerAttack += HandleOnAttack;
	}

    private void OnDestroy()
    {
        if (ballInput != null)
        {
            ballInput.OnTriggerBoost -= HandleOnBoost;
            ballInput.OnTriggerAttack -= HandleOnAttack;
        }
    }

    public KeepItRollingPlayer GetClosestForwardPlayer()
    {
        KeepItRollingPlayer[] allPlayers = FindObjectsOfType<KeepItRollingPlayer>();
        KeepItRollingPlayer closest = null;
        // Starts at 1000 so any player within attackRange beats it.
        float closestDistance = 1000;
        foreach (KeepItRollingPlayer player in allPlayers)
        {
            if (player != this)
            {
                // Only players with a greater x than this one count as ahead.
                if (player.transform.position.x > transform.position.x)
                {
                    float dist = Vector2.Distance(player.transform.position, transform.position);
                    if (dist <= attackRange && dist < closestDistance)
                    {
                        closest = player;
                        closestDistance = dist;
                    }
                }
            }
        }
        return closest;
    }

    private void HandleOnAttack()
    {
        if (dampening)
        {
            return;
        }

        if (!available)
        {
            return;
        }

        var closestPlayer = GetClosestForwardPlayer();
        if (closestPlayer == null)
        {
            return;
        }

        // A token is spent only after a target was found, so an attack with no target costs
        // nothing.
        if (!tokenBank.TryToSpendTokens(1))
        {
            return;
        }

        if (dampening)
        {
            var currentVelocity = rigid.velocity;
            currentVelocity.x = Mathf.Clamp(currentVelocity.x, 0, originalVelocity.x);
            rigid.velocity = currentVelocity;
        }

        var direction = (closestPlayer.transform.position - transform.position).normalized;        

        originalVelocity = rigid.velocity;
        // The attack impulse is four times the jump force along the unit direction to the target,
        // twice the boost impulse.
        rigid.AddForce(direction * 4f * force, ForceMode2D.Impulse);
        var boostVelocity = rigid.velocity;
        ApplyBoost(originalVelocity, boostVelocity, attackDampeningDuration);

        if (boostAudio != null) {
            // Pitch rises with tokens spent: 0.5 plus 0.25 per token, so three tokens give 1.25,
            // then it is varied by up to ten percent either way.
            boostAudio.pitch = 0.5f + 0.25f * tokenBank.TokensCurrentlySpent;
            boostAudio.pitch *= Random.Range(0.9f, 1.1f); 
            boostAudio.Play();
        }
    }

    private void HandleOnBoost()
    {
        if (dampening)
        {
            return;
        }

        if (!available)
        {
            return;
        }

        if (!tokenBank.TryToSpendTokens(1))
        {
            return;
        }

        if (dampening)
        {
            var currentVelocity = rigid.velocity;
            currentVelocity.x = Mathf.Clamp(currentVelocity.x, 0, originalVelocity.x);
            rigid.velocity = currentVelocity;
        }

        originalVelocity = rigid.velocity;
        rigid.AddForce(ground.right * 2f * force, ForceMode2D.Impulse);
        var boostVelocity = rigid.velocity;
        ApplyBoost(originalVelocity, boostVelocity, dampeningDuration);

        if (boostAudio != null) {
            boostAudio.pitch = 0.5f + 0.25f * tokenBank.TokensCurrentlySpent;
            boostAudio.pitch *= Random.Range(0.9f, 1.1f); 
            boostAudio.Play();
        }
    }

    public void ApplyBoost(Vector2 _original, Vector2 _new, float duration)
    {
        originalVelocity = _original;
        boostedVelocity = _new;
        // Stops any running easing so only one coroutine changes velocity.
        StopAllCoroutines();
        dampening = false;
        StartCoroutine(DampenBoost(duration));
    }

    private IEnumerator DampenBoost(float duration)
    {
        dampening = true;
        // Only the x change is eased; e.g. 4 to 10 gives 6, removed at 6/duration per second, so
        // it takes about duration seconds to return.
        float boostMagnitude = boostedVelocity.x - originalVelocity.x;
        float timeElapsed = 0;
        // Ends early once x speed is back at or below the original.
        while (timeElapsed < duration && rigid.velocity.x > originalVelocity.x)
        {
            float amountToReduce = boostMagnitude / duration * Time.deltaTime;
            Vector2 velocity = rigid.velocity;
            // Clamped so easing never pushes x speed below the pre-boost value; y is left alone.
            velocity.x = Mathf.Clamp(velocity.x - amountToReduce, originalVelocity.x, float.PositiveInfinity);
            rigid.velocity = velocity;
            timeElapsed += Time.deltaTime;
            yield return null;
        }
        dampening = false;
    }
}
