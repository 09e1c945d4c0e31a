/*
 * Gives game code one set of score and achievement identifiers and forwards unlocks and highscores
 * to SocialManager, after mapping each identifier to a store-specific one. Instance looks up the
 * scene's adapter lazily and returns null if there is none. translateIdentifier routes every
 * identifier through the Google Play table, and identifiers that table does not know map to null.
 */
using UnityEngine;

public class KeepItRollingSocialAdapter : MonoBehaviour {

	private static KeepItRollingSocialAdapter _instance;
	
	public static KeepItRollingSocialAdapter Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = (KeepItRollingSocialAdapter) FindObjectOfType(typeof(KeepItRollingSocialAdapter));
			}
			
			return _instance;
		}
	}
	
	private const string iosPointsIdentifier = "com.syrolin.keepitrolling.highscore.points";
	private const string iosVelocityIdentifier = "com.syrolin.keepitrolling.highscore.velocity";
	public const string iosDoubleJump = "com.syrolin.keepitrolling.arch.doublejump";
	public const string iosBeginLongJourney= "com.syrolin.keepitrolling.arch.longjourneybegin";
	public const string iosSurvivor = "com.syrolin.keepitrolling.arch.surviver";
	public const string iosNofear = "com.syrolin.keepitrolling.arch.nofear";
	public const string iosSpeedy = "com.syrolin.keepitrolling.arch.speedy";

	/// <summary>
	/// Logs the identifier, then forwards the unlock. This method keeps no record of past unlocks,
	/// so each call sends another report.
	/// </summary>
	public void unlockArchivement(string iosIdentifier){
		Debug.Log (iosIdentifier);
		SocialManager.Instance.createArchivement (translateIdentifier(iosIdentifier));
	}



	public void postPointHighscore(long points){
		SocialManager.Instance.reportScore(translateIdentifier (iosPointsIdentifier), points);
	}

	public void postMaxVelocityHighscore(long velocity){
		SocialManager.Instance.reportScore (translateIdentifier (iosVelocityIdentifier), velocity);
	}

	/// <summary>
	/// This is the only place that chooses the target store. Both tables below accept the same
	/// inputs, so pointing it at translateToAmazon changes only the ids that are returned.
	/// </summary>
	string translateIdentifier(string iosIdentifier){
		return translateToGPlay (iosIdentifier);
	}

	/// <summary>
	/// Each case must stay in step with the constants above; any other string, including a constant
	/// left out here, yields null.
	/// </summary>
	string translateToAmazon(string ios){
		switch (ios) {
		case iosPointsIdentifier: return "highscore_points";
		case iosVelocityIdentifier: return "highscore_velocity";
		case iosDoubleJump: return "doublejump";
		case iosBeginLongJourney: return "longjourneybegin";
		case iosSurvivor: return "surviver";
		case iosNofear: return "nofear";
		case iosSpeedy: return "speedy";
		}
		return null;
	}

	string translateToGPlay(string ios){
		switch (ios) {
		case iosPointsIdentifier: return "YOUR_GPLAY_LEADERBOARD_POINTS_ID";
		case iosVelocityIdentifier: return "YOUR_GPLAY_LEADERBOARD_VELOCITY_ID";
		case iosDoubleJump: return "YOUR_GPLAY_ACHIEVEMENT_DOUBLEJUMP_ID";
		case iosBeginLongJourney: return "YOUR_GPLAY_ACHIEVEMENT_LONGJOURNEYBEGIN_ID";
		case iosSurvivor: return "YOUR_GPLAY_ACHIEVEMENT_SURVIVOR_ID";
		case iosNofear: return "YOUR_GPLAY_ACHIEVEMENT_NOFEAR_ID";
		case iosSpeedy: return "YOUR_GPLAY_ACHIEVEMENT_SPEEDY_ID";
		}
		return null;
	}
}
