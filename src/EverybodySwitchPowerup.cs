/*
 * Powerup that rotates the positions of the players not stopped. After half a second, each player
 * takes the captured position of the player a random number of places further along the list,
 * wrapping at the end.
 */
using System.Collections;
using System.Linq;
using UnityEngine;

public class EverybodySwitchPowerup : AbstractPowerup
{
    [SerializeField]
    private VariableSound switchSound;

    public override void FirePowerup()
    {
        if (usable)
        {
            StartCoroutine(FireRoutine());
            // Cleared after the first start, so any later FirePowerup call on this object does
            // nothing.
            usable = false;
        }
    }

    private bool usable = true;

    private IEnumerator FireRoutine()
    {
        DisplayNamePopup();
        PlaySound();

        var otherLivingPlayers =
            FindObjectsOfType<KeepItRollingPlayer>()
                .Where(t => !t.DoStop)
                .ToArray();

        // Unity's integer Random.Range excludes its upper bound, so with n players the shift lies
        // between 1 and n-1. For two or more players, nobody keeps their own spot.
        var pushAmount = Random.Range(1,otherLivingPlayers.Length);

        if (otherLivingPlayers != null)
        {
            // Positions are captured before the wait, so each player moves to where another stood
            // when the powerup fired.
            Vector3[] OriginalPositions = new Vector3[otherLivingPlayers.Length];
            for (int i = 0; i < otherLivingPlayers.Length; i++)
            {
                OriginalPositions[i] = otherLivingPlayers[i].transform.position;
            }

            yield return new WaitForSeconds(0.5f);
            
            if(this.switchSound != null)
            GameObjectSingleton<SoundSpawner>.Instance.PlaySound(this.switchSound);
            for (int i = 0; i < otherLivingPlayers.Length; i++)
            {
               if(!otherLivingPlayers[i].DoStop){
                otherLivingPlayers[i].transform.position = OriginalPositions[IncreaseAndLimit(i,pushAmount,otherLivingPlayers.Length-1)];
                Debug.Log(i + " is taking pos from "+   IncreaseAndLimit(i,pushAmount,otherLivingPlayers.Length-1) );
               }
            }
        }
        else
        {
            if (!UsableWithNoValidTargets)
            {
                yield break;
            }
        }
        
        RemovePowerup();
    }

    /// <summary>
    /// Adds power to amount and wraps the result into 0..max. Example: with 4 players (max 3), i =
    /// 2 and a shift of 3 gives 5, minus 4 gives 1.
    /// </summary>
    int IncreaseAndLimit(int amount, int power, int max){
        amount += power;
        for (; amount > max; amount-=(max+1))
        {
        }
        return amount;
    }
}
