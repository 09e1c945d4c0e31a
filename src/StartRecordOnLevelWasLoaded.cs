/*
 * Restarts an Everyplay recording each time the scene named Game loads. The first load of any
 * other scene destroys this component, which also ends the subscription.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartRecordOnLevelWasLoaded : MonoBehaviour {

	void OnEnable(){
		SceneManager.sceneLoaded += OnLevelFinishedLoading;
	}
	
	void OnDisable(){
		SceneManager.sceneLoaded -= OnLevelFinishedLoading;
	}

	void OnLevelFinishedLoading(Scene scene, LoadSceneMode mode){
		if(scene.name.Equals("Game")){
			if(Everyplay.IsRecording()){
				Everyplay.StopRecording();
			}
			Everyplay.StartRecording();
		}else{
			Destroy (this);
		}
	}
}
