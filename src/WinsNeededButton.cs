/*
 * Lets the player cycle the multiplayer win goal through possibleWinsNeeded, wrapping in both
 * directions, and writes each choice to MultiplayerSavedRoundManager.Goal. Start selects the entry
 * that equals the current goal. Index 0 always shows the no_win_limit text, whatever its value;
 * other indices use the x_wins_needed format.
 */
using UnityEngine;

using UnityEngine.UI;

public class WinsNeededButton : MonoBehaviour
{
    [SerializeField]
    private int[] possibleWinsNeeded;

    [SerializeField]
    private Text textField;

    private int index;

    public int Index
    {
        get
        {
            return index;
        }
        // Stores the position only; the text and Goal change on the next SetWinsNeeded.
        set
        {
            this.index = value;
        }
    }


    private void Start()
    {
        // Used when no entry matches the goal, so the array then needs at least two entries; with
        // duplicates, the last match wins.
        index = 1;
        int goal = GameObjectSingleton<MultiplayerSavedRoundManager>.Instance.Goal;
        for (int i = 0; i < possibleWinsNeeded.Length; i++)
        {
            if (possibleWinsNeeded[i] == goal)
            {
                this.index = i;
            }
        }
        SetWinsNeeded(index);
    }

    public void HandlePress()
    {
        Increase();
    }

    public void Increase()
    {
        index++;
        if (index >= possibleWinsNeeded.Length)
        {
            // Wraps past the end: with 4 entries, Increase from 3 gives 0.
            index = 0;
        }
        SetWinsNeeded(index);
    }

    public void Decrease()
    {
        index--;
        if (index < 0)
        {
            // Wraps below zero: with 4 entries, Decrease from 0 gives 3.
            index = possibleWinsNeeded.Length - 1;
        }

        SetWinsNeeded(index);
    }

    /// <summary>
    /// The argument is an index into possibleWinsNeeded, not a win count.
    /// </summary>
    public void SetWinsNeeded(int value)
    {
        if (value == 0)
        {
            this.textField.text = Loca.Get("no_win_limit").ToUpper();
        }
        else
        {
            this.textField.text = string.Format(Loca.Get("x_wins_needed"), possibleWinsNeeded[value]).ToUpper();
        }
        // Goal takes the array value even at index 0, where the label shows no limit.
        GameObjectSingleton<MultiplayerSavedRoundManager>.Instance.Goal = possibleWinsNeeded[value];
    }
}
