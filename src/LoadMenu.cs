/*
 * After a serialized delay from Start, asks the TransitionManager singleton to load the Menu scene
 * behind its loading screen, passing the load as a callback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadMenu : MonoBehaviour {
    [SerializeField]
    private float delay;

    private IEnumerator WaitForDelay()
    {
        yield return new WaitForSeconds(delay);
        System.Action callback = () =>
        {
            SceneManager.LoadScene("Menu");
        };
        GameObjectSingleton<TransitionManager>.Instance.ActionBehindLoadingScreen(callback);

    }
	// Use this for initialization
	void Start () {
        StartCoroutine(WaitForDelay());
	}
	
}
