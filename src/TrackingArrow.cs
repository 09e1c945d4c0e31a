/*
 * Shows a countdown on a tracking pointer and reports when it runs out. Each enable starts a
 * coroutine that counts down secondsTillDeath whole seconds, updates the label and raises
 * TimeToLiveChanged with the seconds left, then raises OnDied at zero. Disabling stops the
 * countdown and reports the full time again, so the next enable starts over.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class TrackingArrow : MonoBehaviour
{
    [SerializeField]
    private Image icon;
    [SerializeField]
    private Image background;
    [SerializeField]
    private Text textField;
    [SerializeField]
    private Transform reverseRotationTransform;
    public const int secondsTillDeath = 7;

    public event Action OnDied;

    public event Action<int> TimeToLiveChanged;

    private void OnEnable()
    {
        StartCoroutine(StartCountdown());
    }

    private void OnDisable()
    {
        StopAllCoroutines();
        if (TimeToLiveChanged != null)
        {
            // Reports the full time again, so a listener's count of elapsed seconds falls back to
            // 0.
            TimeToLiveChanged(secondsTillDeath);
        }
    }

    private void Update()
    {
        // Cancels the arrow's own rotation each frame so that this child stays upright in the
        // world.
        reverseRotationTransform.eulerAngles = Vector3.zero;
    }

    public void ApplyColor(ColorSchema scheme)
    {
        if (scheme == null)
        {
            return;
        }
        // Icon and background both take PlayerColor1; a null scheme leaves the current colours.
        icon.color = scheme.PlayerColor1;
        background.color = scheme.PlayerColor1;
    }

    IEnumerator StartCountdown()
    {
        int secondsLeft = secondsTillDeath;
        WaitForSeconds wait = new WaitForSeconds(1f);
        // Events arrive as 7, 6, … 0 with the default 7 seconds.
        if (TimeToLiveChanged != null)
        {
            TimeToLiveChanged(secondsLeft);
        }
        while (secondsLeft > 0)
        {
            // The label shows 7 down to 1; the final step to 0 is not written, so it still reads 1
            // when OnDied fires.
            textField.text = secondsLeft.ToString();
            // WaitForSeconds uses scaled time, so the countdown slows when Time.timeScale is below
            // 1.
            yield return wait;
            secondsLeft--;
            if (TimeToLiveChanged != null)
            {
                TimeToLiveChanged(secondsLeft);
            }
        }

        if (OnDied != null)
        {
            OnDied();
        }
    }
}
