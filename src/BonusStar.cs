/*
 * Pickup star that the player collects by entering its trigger. On collection it tweens two units
 * upward while shrinking to nothing, adds bonusPoints through PointsAccumulator and plays its
 * AudioSource if one is present. The collected flag lets each star pay out only once per use. When
 * the pool takes it back, the star kills its tweens and restores the start scale and position,
 * which makes it collectable again.
 */
using UnityEngine;

public class BonusStar : IObjectAddedToPool {
	private Vector3 initalScale;
	private Vector3 initalPosition;
	public float bonusPoints = 100f;
	private Transform myTransform;
	private bool collected;

	AudioSource collectAudio;

	void Start()
	{
		// The start scale and local position are cached here so that onAddedObjectToPool can
		// restore them after a collect tween.
		myTransform = transform;
		initalScale = myTransform.localScale;
		initalPosition = myTransform.localPosition;
		collectAudio = GetComponent<AudioSource>();
        BonusStarInstructions.addToGameObjectIfUseful(gameObject);
    }

	void OnTriggerEnter2D(Collider2D other)
    {
        // Collected once: the collider stays during the shrink tween.
        if (!collected && other.GetComponent<KeepItRollingPlayer>() != null)
        {
            collected = true;
            // Over 0.4 seconds the star moves two world units up and scales to zero; onComplete
            // then pins the scale at exactly zero.
            Go.to(myTransform, 0.4f, new GoTweenConfig().position(transform.position + Vector3.up * 2)
                                          .scale(Vector3.one * 0f)
                                          .setEaseType(GoEaseType.BackIn)
                                          .onComplete((a) => myTransform.localScale = Vector3.zero));

			PointsAccumulator.Instance.addBonusPoints(bonusPoints);

			if (collectAudio != null) {
				collectAudio.Play();
			}
        }
    }

	public override void onAddedObjectToPool()
	{
		// Tweens are killed first, so a running collect tween cannot overwrite the restored scale
		// and position.
		Go.killAllTweensWithTarget(myTransform);
		myTransform.localScale = initalScale;
		myTransform.localPosition = initalPosition;
		collected = false;
	}
}
