/*
 * Keeps a list of players that currently have a joystick or keyboard, and raises OnPlayersUpdate
 * with that list. The list is rebuilt from Rewired whenever a controller connects or disconnects,
 * and after each name or color change. Names and color indices are read from and written to the
 * save file under per-player keys; wins go to the encrypted save file. Update watches for
 * ChangeName and ChangeColor presses while the multiplayer setup screen is visible, and a name
 * edit is held in editingPlayer until UpdatePlayerName receives the text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rewired;
using UnityEngine;
using SYMETRO.SaveX;

[Serializable]
public class PlayerData {
    public int Id;
    public string playerName;
    public Player rewiredPlayer;
    public int PlayerColorIndex;
    public ColorSchema PlayerColor;
    public bool activePlayer;
}

public class ActivePlayerManager : GameObjectSingleton<ActivePlayerManager> {
    private PlayerData editingPlayer;
    [SerializeField]
    private List<PlayerData> players = new List<PlayerData>();

    [SerializeField]
    private List<ColorSchema> defaultColors;

    [SerializeField]
    private List<int> defaultPlayerColor;
    /// <summary>
    /// Counts active players during a rebuild, so the nth active player gets the nth entry of
    /// defaultPlayerColor when nothing is saved.
    /// </summary>
    private int defaultColorIndex;

    public List<PlayerData> Players { get { return players; } }
    public event Action<List<PlayerData>> OnPlayersUpdate;

    void Start() {
        ReInput.ControllerConnectedEvent += UpdateControllers;
        ReInput.ControllerDisconnectedEvent += UpdateControllers;
        // Runs once at start with no event args so the list exists before any controller change.
        UpdateControllers(null);
    }

    protected override void OnDestroy() {
        base.OnDestroy();
        ReInput.ControllerConnectedEvent -= UpdateControllers;
        ReInput.ControllerDisconnectedEvent -= UpdateControllers;
    }

    private void UpdateControllers(ControllerStatusChangedEventArgs args) {
        var rewiredPlayers = ReInput.players.Players.ToList();
        // Rebuilt from scratch each time; earlier PlayerData objects are dropped from the list and
        // fresh ones are read back from the save file.
        players.Clear();
        defaultColorIndex = 0;
        foreach (var rewiredPlayer in rewiredPlayers) {
            var data = new PlayerData();
            data.activePlayer = rewiredPlayer.controllers.joystickCount > 0 || rewiredPlayer.controllers.hasKeyboard;
            if (data.activePlayer) {
                var defaultName = "Player " + (rewiredPlayer.id + 1);
                data.playerName = SaveFactory.SaveFile.GetString("Player" + rewiredPlayer.id + "Name", defaultName);
                data.rewiredPlayer = rewiredPlayer;
                data.Id = rewiredPlayer.id;
                // Example: the second active player with no saved color gets
                // defaultPlayerColor[1], so defaultPlayerColor needs at least as many entries as
                // active players.
                data.PlayerColorIndex = SaveFactory.SaveFile.GetInt("Player" + rewiredPlayer.id + "Color", defaultPlayerColor[defaultColorIndex]);
                data.PlayerColor = GetColorSchemeFromIndex(data.PlayerColorIndex);
                players.Add(data);
                defaultColorIndex++;
            }
        }
        if (OnPlayersUpdate != null) {
            OnPlayersUpdate(players);
        }
    }

    private ColorSchema GetColorSchemeFromIndex(int index) {
        return defaultColors[index];
    }

    /// <summary>
    /// Only one action is taken per frame: the loop stops at the first player who starts a name
    /// edit or changes color, and nothing is taken while a name edit is open.
    /// </summary>
    void Update() {
        var actionPressed = false;
        foreach (var player in players) {
            actionPressed = player.rewiredPlayer.GetButtonDown("ChangeName");
            if (editingPlayer == null) {
                if (actionPressed) {
                    var setupGUI = FindObjectOfType<MultiplayerSetupGUI>();
                    if (setupGUI != null && setupGUI.visible()) {
                        var inputField = FindObjectOfType<NameInputField>();
                        if (inputField != null) {
                            editingPlayer = player;
                            inputField.StartInput(editingPlayer.playerName);
                            break;
                        }
                    }
                }
                actionPressed = player.rewiredPlayer.GetButtonDown("ChangeColor");
                if (actionPressed) {
                    var setupGUI = FindObjectOfType<MultiplayerSetupGUI>();
                    if (setupGUI != null && setupGUI.visible()) {
                        TogglePlayerColor(player);
                        break;
                    }
                }


            }
        }
    }

    private void TogglePlayerColor(PlayerData player) {
        player.PlayerColorIndex++;
        // Wraps around: with four schemas, index 3 goes back to 0.
        if (player.PlayerColorIndex >= defaultColors.Count) {
            player.PlayerColorIndex = 0;
        }
        player.PlayerColor = GetColorSchemeFromIndex(player.PlayerColorIndex);
        SaveFactory.SaveFile.SetInt("Player" + player.Id + "Color", player.PlayerColorIndex);
        SaveFactory.SaveFile.Save();
        // Rebuilds the list so displays receive the new color through OnPlayersUpdate.
        UpdateControllers(null);
    }

    public void UpdatePlayerName(string input) {
        if (editingPlayer != null) {
            editingPlayer.playerName = input;
            SaveFactory.SaveFile.SetString("Player" + editingPlayer.Id + "Name", editingPlayer.playerName);
            SaveFactory.SaveFile.Save();
            editingPlayer = null;
        }
        // Runs even when no edit was open, so listeners are refreshed either way.
        UpdateControllers(null);
    }

    public static int GetWins(int index) {
        // The key is the player index followed by _Wins, e.g. 2_Wins; a missing key reads as 0.
        var key = index + "_Wins";
        Debug.Log("loaded " + key);
        return SaveFactory.CryptedSaveFile.GetInt(key, 0);
    }

    public static void SaveWins(int index, int amount) {
        var key = index + "_Wins";
        Debug.Log("saving " + key);
        SaveFactory.CryptedSaveFile.SetInt(key, amount);
        SaveFactory.CryptedSaveFile.Save();
    }
}
