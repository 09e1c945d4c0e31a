using UnityEngine;

/// <summary>
/// The name a racer plays under; PlayerSpawner sets it from the player's data.
/// </summary>
public class PlayerName : MonoBehaviour
{
    public string MyName;
}
