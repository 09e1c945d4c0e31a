/*
 * Runs an action while a loading screen covers the view. ActionBehindLoadingScreen sets the
 * animator's visible flag and waits in a coroutine until LoadingScreenFullyVisible is called, then
 * runs the action. FinishedActions clears the flag to hide the screen again.
 */
using UnityEngine;
using System.Collections;

public class TransitionManager : GameObjectSingleton<TransitionManager>
{
    private readonly int visibleAnimatorId = Animator.StringToHash("visible");
    private Animator animator;
    /// <summary>
    /// Shared by all pending waits, so a single LoadingScreenFullyVisible call releases every
    /// overlapping request at once.
    /// </summary>
    private bool waitingForFullyVisible;

    private void Start()
    {
        animator = GetComponent<Animator>();
    }

    /// <summary>
    /// With no Animator, including a call before Start has run, the coroutine never yields and the
    /// action runs within this call.
    /// </summary>
    public void ActionBehindLoadingScreen(System.Action startAction)
    {
        if (animator != null)
        {
            animator.SetBool(visibleAnimatorId, true);
        }
        StartCoroutine(LoadingRoutine(startAction));
    }

    IEnumerator LoadingRoutine(System.Action startAction)
    {
        if (animator != null)
        {
            waitingForFullyVisible = true;
            while (waitingForFullyVisible)
            {
                yield return null;
            }
        }
        startAction();
    }

    /// <summary>
    /// Must be called from outside after each ActionBehindLoadingScreen while an Animator is
    /// present; otherwise the action never runs.
    /// </summary>
    public void LoadingScreenFullyVisible()
    {
        waitingForFullyVisible = false;
    }

    public void FinishedActions()
    {
        if (animator != null)
        {
            animator.SetBool(visibleAnimatorId, false);
        }
    }
}
