/*
 * Spawns one player object per entry in the given list at a randomly drawn slot along a line
 * stepping from the spawner's position. It sets up each player's optional components from its
 * data, registers it with the tracker and attaches a temporary name label. Once every player is
 * placed, the starting slowdown transition starts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayerSpawner : MonoBehaviour
{
    [SerializeField]
    private KeepItRollingPlayer playerPrefab;
    [SerializeField]
    private PlayerStartNameIndicator startNamePrefab;
    [SerializeField]
    private float yDistanceBetweenPlayers;
    [SerializeField]
    private float xDistanceBetweenPlayers;

    /// <summary>
    /// Holds the slot indices not yet drawn; each call fills it with 0 to n-1 and removes one per
    /// player, so it ends the call empty.
    /// </summary>
    private List<int> numberHat = new List<int>();

    public void SpawnPlayers(List<PlayerData> playerInfos)
    {
        int counter = 0;
        foreach (var player in playerInfos)
        {
            numberHat.Add(counter);
            counter++;
        }

        foreach (var player in playerInfos)
        {
            // Range with int bounds excludes the max, so the draw stays inside the list; e.g. hat
            // [0,1,2] and index 1 gives slot 1, leaving [0,2].
            int randomIndex = UnityEngine.Random.Range(0, numberHat.Count);
            int randomPositionIndex = numberHat[randomIndex];
            numberHat.RemoveAt(randomIndex);

            KeepItRollingPlayer newPlayer = Instantiate(playerPrefab);
            Vector2 pos = transform.position;
            // Slot k is offset by k times each spacing; slot 2 with an x spacing of 1.5 sits 3
            // units right.
            pos.x += xDistanceBetweenPlayers * randomPositionIndex;
            pos.y += yDistanceBetweenPlayers * randomPositionIndex;
            newPlayer.transform.position = pos;

            ForceColorOfChildren colorForcer = newPlayer.GetComponent<ForceColorOfChildren>();
            if (colorForcer != null)
            {
                colorForcer.ForceColor(player.PlayerColor);
            }
            BallInput input = newPlayer.GetComponent<BallInput>();
            if (input != null)
            {
                // The player's own id, not the shuffled slot, so controls stay tied to the player.
                input.PlayerId = player.Id;
            }
            PlayerName name = newPlayer.GetComponent<PlayerName>();
            if (name != null)
            {
                name.MyName = player.playerName;
            }
            PowerupInventory inventory = newPlayer.GetComponent<PowerupInventory>();
            if (inventory != null)
            {
                inventory.SetupGuiElement(player);
            }
            GameObjectSingleton<Tracker>.Instance.StartTracking(newPlayer.transform, player.PlayerColor);

            PlayerStartNameIndicator nameIndicator = Instantiate(startNamePrefab);
            nameIndicator.SetName(player, newPlayer.transform);
        }

        FindObjectOfType<StartingSlowdown>().StartTransition();
    }
}
