/*
 * Singleton over Unity's Social API, backed by Google Play Games, that is found or created on
 * first access. Start activates the platform and signs the user in. Score and achievement reports
 * are sent only while the local user is authenticated and are dropped silently otherwise.
 */
using UnityEngine;
using GooglePlayGames;
using System.Collections.Generic;

public class SocialManager : MonoBehaviour {

	private static SocialManager _instance;
	
	public static SocialManager Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = (SocialManager) FindObjectOfType(typeof(SocialManager));
				if(_instance == null){
					GameObject o = new GameObject("SocialManager");
					_instance = o.AddComponent<SocialManager>();
				}
			}
			
			return _instance;
		}
	}

	List<string> createdArchivements;

	void Start(){
	

		
		// A duplicate destroys its own object, while the DontDestroyOnLoad below still applies to
		// the surviving Instance.
		if (_instance != null && _instance != this) {
			Destroy(this.gameObject);
		}
		
		DontDestroyOnLoad(Instance.gameObject);
		
		PlayGamesPlatform.DebugLogEnabled = true;
		PlayGamesPlatform.Activate ();
		Social.localUser.Authenticate ((bool b) => {
		});
	}

	bool hasArch(string id){
		if (createdArchivements == null) {
			createdArchivements = new List<string>();
		}
		return createdArchivements.Contains (id);
	}

	void addArch(string id){
		if (createdArchivements == null) {
			createdArchivements = new List<string>();
		}
		createdArchivements.Add (id);
	}

	public void reportScore(string leaderboardId, long score){
		if (Social.localUser.authenticated) {
			Social.ReportScore(score, leaderboardId, null);
		}
	}

	public void showLeaderboard(){
		Social.ShowLeaderboardUI ();
	}

	public void showArchivements(){
		Social.ShowAchievementsUI ();
	}

	public void createArchivement(string identifier){
		if (Social.localUser.authenticated) {
			// Progress 100 marks the achievement as fully unlocked; the null callback means the
			// result is ignored.
			Social.ReportProgress (identifier, 100f, null);
		}

	}
}
