/*
 * In multiplayer only, starts the game in slow motion and ramps time back to normal.
 * StartTransition finds the GameController and runs a coroutine. The coroutine sets the time scale
 * to startingPercentage and waits waitBeforeTransition real seconds. It then lerps the scale
 * linearly to 1 over transitionDuration real seconds and ends at exactly 1. Every change goes
 * through SetTimeScale.
 */
using UnityEngine;
using System.Collections;

public class StartingSlowdown : MonoBehaviour
{
    /// <summary>
    /// Assigned only in StartTransition; SetTimeScale reads it, so the coroutine depends on
    /// StartTransition having run first.
    /// </summary>
    private GameController gameController;
    [SerializeField]
    private float startingPercentage = 0.05f;
    [SerializeField]
    private float waitBeforeTransition = 1f;
    [SerializeField]
    private float transitionDuration = 2f;

    public void StartTransition()
    {
        // Outside multiplayer the method returns at once, so the time scale is never touched.
        if (!GameObjectSingleton<NextGameMode>.Instance.Multiplayer)
        {
            return;
        }
        gameController = FindObjectOfType<GameController>();
        StartCoroutine(TransitionRoutine());
    }

    private IEnumerator TransitionRoutine()
    {
        SetTimeScale(startingPercentage);
        yield return new WaitForSecondsRealtime(waitBeforeTransition);
        float timeElapsed = 0;
        float percentage = 0;
        while (timeElapsed < transitionDuration)
        {
            percentage = timeElapsed / transitionDuration;
            // With the defaults 0.05 and 2 seconds, after one real second percentage is 0.5 and
            // the scale is 0.525.
            float currentTimeScale = Mathf.Lerp(startingPercentage, 1f, percentage);
            SetTimeScale(currentTimeScale);
            // Real time, as for the wait above: scaled time would stretch the ramp. A pause holds it.
            timeElapsed += gameController.isPaused ? 0 : Time.unscaledDeltaTime;
            yield return null;
        }
        // The loop stops just before percentage reaches 1, so this sets the final scale exactly.
        SetTimeScale(1f);
    }

    private void SetTimeScale(float amount)
    {
        // While paused, the call does nothing and that frame's ramp value is dropped.
        if (!gameController.isPaused)
        {
            Time.timeScale = amount;
            // Scales the physics step from a 0.02 second base, e.g. 0.001 at scale 0.05, so
            // physics keeps about 50 steps per real second.
            Time.fixedDeltaTime = 0.02f * amount;
        }
    }
}
