/*
 * Shows one ActivePlayerDisplay per active player inside a container, rebuilding them whenever
 * ActivePlayerManager raises OnPlayersUpdate while this object is enabled. Existing children are
 * destroyed except the listed title transforms, then player cards and any extra prefabs are added
 * in that order.
 */
using System.Collections.Generic;
using UnityEngine;


public class ActivePlayersDisplay : MonoBehaviour {

    [SerializeField]
    private Transform container;
    [SerializeField]
    private List<Transform> dontDestroyTitles;
    [SerializeField]
    private ActivePlayerDisplay prefab;
    private ActivePlayerManager playerManager;
    private List<PlayerData> cachedPlayers;
    [SerializeField]
    private GameObject[] AdditionalThingsToSpawnAfter;
    
    void OnEnable() {
        playerManager = GameObjectSingleton<ActivePlayerManager>.Instance;
        playerManager.OnPlayersUpdate += OnPlayersUpdate;
        // Builds immediately from the current list, since the event only fires on later changes.
        OnPlayersUpdate(playerManager.Players);
    }

    void OnDisable() {
        if (playerManager != null) {
            playerManager.OnPlayersUpdate -= OnPlayersUpdate;
        }
    }

    public void ForceRefresh() {
        if (cachedPlayers != null) {
            // Rebuilds from the last list received; does nothing before the first update.
            OnPlayersUpdate(cachedPlayers);
        }
    }

    private void OnPlayersUpdate(List<PlayerData> players) {
        cachedPlayers = players;
        foreach (Transform child in container) {
            if (!dontDestroyTitles.Contains(child)) {
                Destroy(child.gameObject);
            }
        }
        foreach (PlayerData player in players) {
            var display = Instantiate(prefab);
            display.transform.SetParent(container);
            // Scale is reset to one after reparenting under the container.
            display.transform.localScale = Vector2.one;
            display.Display(player);
        }
        if (AdditionalThingsToSpawnAfter != null) {
            foreach (var thing in AdditionalThingsToSpawnAfter) {
                var display = Instantiate(thing);
                display.transform.SetParent(container);
                display.transform.localScale = Vector2.one;
            }
        }
    }
    
    void Update(){

    }
}
