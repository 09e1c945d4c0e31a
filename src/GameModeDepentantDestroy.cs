/*
 * Destroys its own game object on Awake when the chosen requirement matches the next game mode's
 * multiplayer flag; None keeps it in both modes.
 */
using UnityEngine;

public class GameModeDepentantDestroy : MonoBehaviour
{

	[SerializeField]
	private DestroyRequirement destroyRequirement;

	// Use this for initialization
	void Awake ()
	{
		if (GameObjectSingleton<NextGameMode>.Instance.Multiplayer) {
			if (destroyRequirement == DestroyRequirement.Multiplayer) {
				Destroy (gameObject);
			}
		} else {
			if (destroyRequirement == DestroyRequirement.Singleplayer) {
				Destroy (gameObject);
			}
		}
	}

	enum DestroyRequirement{

		None,

		Singleplayer,

		Multiplayer

	}

}
