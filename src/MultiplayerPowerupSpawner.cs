/*
 * Rate-limits powerup spawns: ready only in multiplayer, when not disabled, and once
 * minTimeBetweenSpawns seconds have passed since the last Spawned call.
 */
using UnityEngine;

public class MultiplayerPowerupSpawner : GameObjectSingleton<MultiplayerPowerupSpawner>
{
    protected override bool dontDestroyOnLoad
    {
        get { return false; }
    }
    [SerializeField]
    private bool disable;

    float timeOfLastSpawn;
    [SerializeField]
    float minTimeBetweenSpawns;

    public bool ReadyToSpawnPowerup
    {
        get {
            if (disable)
            {
                return false;
            }
            return GameObjectSingleton<NextGameMode>.Instance.Multiplayer && (timeOfLastSpawn + minTimeBetweenSpawns < Time.time );
            }
    }

    public void Spawned()
    {
        timeOfLastSpawn = Time.time;
    }
}
