using UnityEngine;
using System.Collections;

public class FocusPointSpawner : MonoBehaviour
{

	[SerializeField]
	private FocusPoint prefab;

	private FocusPoint spawnedFocusPoint;
	// Use this for initialization
	void Start ()
	{

		//wait for all to load
		StartCoroutine (DeferedSpawn ());
	}

	/// <summary>
	/// The one-frame wait lets the parent car set up first. The spawner must sit under a car with a
	/// Rigidbody2D and a KeepItRollingPlayer.
	/// </summary>
	private IEnumerator DeferedSpawn()
	{
		//wait until all is loaded
		yield return null;

		spawnedFocusPoint = Instantiate (prefab);
		spawnedFocusPoint.Target = transform.parent;

		GetComponentInParent<KeepItRollingPlayer> ().ForwardFocus = spawnedFocusPoint.Focus;
	}

	/// <summary>
	/// Removes the spawned focus point from camera, this is supposed to be called just before the car despawns
	/// </summary>
	public void RemoveFromCamera()
	{
		// spawnedFocusPoint stays null until the deferred spawn has run.
		spawnedFocusPoint.RemoveFromCamera ();
	}
}
