using System.Collections;
using UnityEngine;
using SYMETRO.Ads;

/// <summary>
/// The state of a run: its running time, the pause and the game over. A single-player run ends
/// here; a race ends through MultiplayerManager, which only sets GameIsOver.
/// </summary>
public class GameController : GameObjectSingleton<GameController> {

    private float secondsRunning;

    public bool GameIsOver { get; set; }

    public bool isPaused { get; private set; }

    /// <summary>
    /// Lives only in the game scene and is not carried across scene loads.
    /// </summary>
    protected override bool dontDestroyOnLoad
    {
        get { return false; }
    }

    private float timeScaleBeforePause = 1;

    IEnumerator Start () {
        // The banner and the interstitial belong to single-player runs; GameOverGUI takes the
        // banner down again and shows the preloaded interstitial. They are asked for a frame
        // later, once the scene's own Start calls (ProBannerAd hides itself there) have run.
        yield return null;
        if (!GameObjectSingleton<NextGameMode>.Instance.Multiplayer && AdController.Instance != null)
        {
            AdController.Instance.PreloadInterestial();
            AdController.Instance.ShowBanner();
        }
    }

    void Update () {
        // Scaled time, so the clock stands still while paused.
        if (!GameIsOver)
        {
            secondsRunning += Time.deltaTime;
        }
    }

    public float getSecondsRunning()
    {
        return secondsRunning;
    }

    public bool isGameOver()
    {
        return GameIsOver;
    }

    public void pauseGame()
    {
        // A second pause keeps the time scale saved by the first.
        if (!isPaused)
        {
            timeScaleBeforePause = Time.timeScale;
        }
        Time.timeScale = 0;
        isPaused = true;
    }

    public void continueGame()
    {
        // Gives back a running slow motion too.
        Time.timeScale = timeScaleBeforePause;
        isPaused = false;
    }

    /// <summary>
    /// Ends a single-player run once. In a race it does nothing.
    /// </summary>
    public void doGameOver()
    {
        if (GameIsOver || GameObjectSingleton<NextGameMode>.Instance.Multiplayer)
        {
            return;
        }
        GameIsOver = true;

        PointsAccumulator accumulator = PointsAccumulator.Instance;
        accumulator.gameIsRunning = false;
        int points = (int)accumulator.Points;
        Highscore.checkAndSaveNewScore(points);
        KeepItRollingSocialAdapter.Instance.postPointHighscore(points);
        KeepItRollingSocialAdapter.Instance.postMaxVelocityHighscore((long)accumulator.player.getMaxXSpeed());

        FindObjectOfType<InGameGUI>().hide();
        FindObjectOfType<GameOverGUI>().show();
    }
}
