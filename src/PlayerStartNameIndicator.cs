/*
 * Shows a player's name in upper case on a background of the player's first color, follows the
 * given transform through CopyTransform, and destroys itself after displayTime seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerStartNameIndicator : MonoBehaviour
{
    [SerializeField]
    private Text textDisplay;
    [SerializeField]
    private Image background;
    [SerializeField]
    private float displayTime = 2;

    public void SetName(PlayerData player, Transform tran)
    {
        this.GetComponent<CopyTransform>().Target = tran;
        textDisplay.text = player.playerName.ToString().ToUpper();
        background.color = player.PlayerColor.PlayerColor1;
        StartCoroutine(Hide());
    }

    IEnumerator Hide()
    {
        // A realtime wait, so the label's lifetime ignores Time.timeScale.
        yield return new WaitForSecondsRealtime(displayTime);
        Destroy(this.gameObject);
    }
}
