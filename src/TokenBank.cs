/*
 * Counts tokens up to maxTokens; they are spent through TryToSpendTokens and refilled on landing.
 * Every change goes through the private CurrentTokens setter, which raises OnTokenAmountUpdated
 * with the new count. Start fills the bank. A 2D collision whose first contact points mostly
 * upward refills it and raises OnGrounded.
 */
using UnityEngine;
using System;

public class TokenBank : MonoBehaviour
{
    [SerializeField]
    private int currentTokens;

    [SerializeField]
    private int maxTokens = 3;

    public int CurrentTokens
    {
        get
        {
            return this.currentTokens;
        }

        // The single place where the count changes, so listeners hear about every spend, refill
        // and depletion.
        private set
        {
            this.currentTokens = value;

            if (this.OnTokenAmountUpdated != null)
            {
                this.OnTokenAmountUpdated(this.currentTokens);
            }
        }
    }

    public event Action<int> OnTokenAmountUpdated;

    public event Action OnGrounded;

    public bool TryToSpendTokens(int amount)
    {
        // Zero or negative amounts succeed without changing the count or raising the event.
        if (amount <= 0)
        {
            return true;
        }

        // Spending is all or nothing: with 2 tokens, a request for 3 returns false and leaves 2.
        if (this.CurrentTokens >= amount)
        {
            this.CurrentTokens -= amount;
            return true;
        }

        return false;
    }

    private void Start()
    {
        this.Refresh();
    }

    public void Refresh()
    {
        // A refill always raises OnTokenAmountUpdated, even when the bank is already full.
        this.CurrentTokens = this.maxTokens;
    }

    public void Deplete()
    {
        this.CurrentTokens = 0;
    }

    public int TokensCurrentlySpent
    {
        // Counted against maxTokens: with a maximum of 3 and 1 left, this gives 2.
        get { return this.maxTokens - this.currentTokens; }
    }

    private void OnCollisionEnter2D(Collision2D coll)
    {
        // Unity still sends collision messages to a disabled component; this check makes it ignore
        // them.
        if (this.enabled)
        {
            // Only the first contact is checked; a normal y above 0.5 means the normal lies within
            // 60 degrees of straight up.
            if (coll.contacts[0].normal.y > 0.5f)
            {
                this.Refresh();

                if (this.OnGrounded != null)
                {
                    this.OnGrounded();
                }
            }
        }
    }
}
