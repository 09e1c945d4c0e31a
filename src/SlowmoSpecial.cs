/*
 * Pickup that slows time when the player enters it. It shrinks away, marks itself claimed and
 * starts a coroutine. After one frame, the coroutine divides timeScale and fixedDeltaTime by
 * timeDividedBy, waits activeSeconds, then restores 1 and 0.02. Starting a new effect first
 * cancels the effect on every SlowmoSpecial. With bypassResetWithNewObject set, the effect runs on
 * a new GameObject, which destroys itself when finished or cancelled.
 */
using System.Collections;
using UnityEngine;

public class SlowmoSpecial : IObjectAddedToPool {

    private Vector3 initalScale;
    private bool claimed = false;
    private bool destroyGOAfterwards = false;
    private Coroutine adjustTimeRoutine;

    public float timeDividedBy = 2;
    public float activeSeconds = 2;
    public bool bypassResetWithNewObject = false;

	public override void onAddedObjectToPool()
	{
		Go.killAllTweensWithTarget(transform);
		transform.localScale = initalScale;
		claimed = false;
	}

	private void Start()
    {
        initalScale = transform.localScale;
        SandUhrInstructions.addToGameObjectIfUseful(gameObject);
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (claimed) return;
        if (coll.GetComponent<KeepItRollingPlayer>() != null)
        {
            animate();
            claimed = true;

            if (!bypassResetWithNewObject) {
                startAdjustTime();
            } else {
                createAndActivateProxyObject();
            }
        }
    }

    void animate()
    {
        Go.to(transform, 0.4f, new GoTweenConfig().scale(Vector3.zero).setEaseType(GoEaseType.BackIn));
    }


    public void startAdjustTime(bool destroyGOAferwards=false)
    {

        // Destroy old Objects and StopRoutine
        var allSpecials = FindObjectsOfType<SlowmoSpecial>();
        if (allSpecials != null)
        {
            foreach (var item in allSpecials)
            {
                // The older routine stops without restoring time; the new routine sets its own
                // values afterwards.
                item.CancelRoutine();
            }
        }

        // Start New Timer Adjust
        adjustTimeRoutine = StartCoroutine(adjustTime(destroyGOAferwards));
    }

    private void createAndActivateProxyObject()
    {
        // The proxy component keeps its default timeDividedBy and activeSeconds of 2, not this
        // object's values.
        var proxyObject = new GameObject();
        var proxy= proxyObject.AddComponent<SlowmoSpecial>();
        proxy.startAdjustTime(true);

    }

    public void CancelRoutine()
    { 
        if (adjustTimeRoutine != null)
        {
            // Runs only while an effect is active, and stops every coroutine on this component.
            StopAllCoroutines();
            if(destroyGOAfterwards)
            Destroy(gameObject);
        }
    }

    IEnumerator adjustTime(bool _destroyGOAfterwards)
    {
        destroyGOAfterwards = _destroyGOAfterwards;
        // Waits one frame before changing time.
        yield return 0;
        // timeDividedBy 2 gives timeScale 0.5 and fixedDeltaTime 0.01, so physics still takes 50
        // steps per real second.
        Time.timeScale = 1f / timeDividedBy;
        Time.fixedDeltaTime = 0.02f / timeDividedBy;
        
        // WaitForSeconds counts scaled time, so 2 active seconds at scale 0.5 last about 4 real
        // seconds.
        yield return new WaitForSeconds(activeSeconds);
        
        Time.timeScale = 1f;
        Time.fixedDeltaTime = 0.02f;

        if(destroyGOAfterwards)
            Destroy(gameObject);

        adjustTimeRoutine = null;
    }
}
