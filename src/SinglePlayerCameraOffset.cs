/*
 * In single-player games, sets the ProCamera2D horizontal offset on this object to amount at
 * Start.
 */
using UnityEngine;

public class SinglePlayerCameraOffset : MonoBehaviour {

    [SerializeField]
    private float amount;

    void Start () {
        if(!GameObjectSingleton<NextGameMode>.Instance.Multiplayer)
            GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().OffsetX = amount;
    }
}
