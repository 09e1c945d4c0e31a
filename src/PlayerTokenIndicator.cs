/*
 * Shows one token slot of the parent TokenBank as a circle. When the bank's amount falls below
 * tokenNumber the circle tweens to zero scale, and otherwise it tweens back to its starting scale.
 * The handler is subscribed at Start and removed on destroy.
 */
using UnityEngine;

public class PlayerTokenIndicator : MonoBehaviour {

    [SerializeField]
    int tokenNumber;
    Vector3 initialScale;

    [SerializeField]
    GoEaseType easeType;

    TokenBank tokenBank;

    void Start()
    {
        initialScale = transform.localScale;
        tokenBank = GetComponentInParent<TokenBank>();
        tokenBank.OnTokenAmountUpdated += OnTokenAmountUpdated;
    }

    void OnDestroy()
    {
        if (tokenBank != null)
        {
            tokenBank.OnTokenAmountUpdated -= OnTokenAmountUpdated;
        }
    }

    void OnTokenAmountUpdated(int amount)
    {
        // With tokenNumber 3, an amount of 2 shrinks this circle, and an amount of 3 or more
        // restores it.
        if(amount < tokenNumber)
        {
            scaleCircle(transform, Vector3.zero, 0.5f);
        }else
        {
            reset();
        }
    }

    void scaleCircle(Transform circle, Vector3 size, float duration)
    {

        // Killing earlier tweens first keeps a shrink and a grow from running on the same
        // transform at once.
        Go.killAllTweensWithTarget(circle);
        Go.to(circle, duration, new GoTweenConfig().scale(size).setEaseType(easeType));
    }
    
    void reset()
    {
        scaleCircle(transform, initialScale, 0.2f);
    }
}
