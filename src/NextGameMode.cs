/*
 * Singleton flag for multiplayer, read by the race, speed and powerup components.
 */
using UnityEngine;

public class NextGameMode : GameObjectSingleton<NextGameMode> {

    public bool Multiplayer;

}
