using UnityEngine;

public class BonusStar : IObjectAddedToPool {
	private Vector3 initalScale;
	private Vector3 initalPosition;
	public float bonusPoints = 100f;
	private Transform myTransform;

	AudioSource collectAudio;

	void Start()
	{
		myTransform = transform;
		initalScale = myTransform.localScale;
		initalPosition = myTransform.localPosition;
		collectAudio = GetComponent<AudioSource>();
        BonusStarInstructions.addToGameObjectIfUseful(gameObject);
    }

	void OnTriggerEnter2D(Collider2D other)
    {
        if (other.GetComponent<KeepItRollingPlayer>() != null)
        {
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
		// The collect tween is stopped so it cannot overwrite the restored scale and position.
		Go.killAllTweensWithTarget(myTransform);
		myTransform.localScale = initalScale;
		myTransform.localPosition = initalPosition;
	}
}
