/*
 * Runs the multiplayer race. When NextGameMode says multiplayer, it hides the scene's
 * single-player ball, spawns the active players through PlayerSpawner, adds each to the
 * ProCamera2D targets and subscribes to their deaths. Each frame, until one player remains, it
 * pushes trailing players forward and weights the camera toward the leader. Dying players are
 * stopped, recorded on the RaceFinishGUI and dropped from the list. The last one is recorded as
 * winner, and SetEndGameState then slows time and refocuses the camera, and after a real-time
 * delay it shows the winner screen and pauses.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MultiplayerManager : GameObjectSingleton<MultiplayerManager> {

    [SerializeField]
    private float endTimeScaleLerpFactor = 100;

    [SerializeField]
    private List<KeepItRollingPlayer> players;

    [SerializeField]
    private RaceWinnerIndicator raceWinnerIndicator;

    private KeepItRollingPlayer slowestPlayer;

    private Com.LuisPedroFonseca.ProCamera2D.ProCamera2D proCam;

    private bool playerHasWon;

    private bool running;

    private GameController gameController;

    private RaceFinishGUI raceFinishGUI;

    protected override bool dontDestroyOnLoad
    {
        get { return false; }
    }

    public bool RaceEnabled = true;
    private float startTime;
    private float timeSinceStart;
    private int timeNow;

    // Use this for initialization
    void Start () {
        RaceEnabled = GameObjectSingleton<NextGameMode>.Instance.Multiplayer;
        gameController = FindObjectOfType<GameController>();
        raceFinishGUI = FindObjectOfType<RaceFinishGUI>();
        proCam = FindObjectOfType<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>();
        startTime = Time.time;
        if (RaceEnabled)
        {
            StartCoroutine(DeferedSpawn());
        }
	}

    private IEnumerator DeferedSpawn()
    {
        PlayerSpawner spawner = FindObjectOfType<PlayerSpawner>();

        // Without a spawner in the scene the race is switched off, and Update returns early from
        // then on.
        if (spawner == null)
        {
            RaceEnabled = false;
            yield break;
        }

        // This runs before spawning so that FindObjectOfType picks the scene's own ball rather
        // than a freshly spawned one.
        DisableSinglePlayer();

        yield return null;

        List<PlayerData> PlayersToSpawn = GameObjectSingleton<ActivePlayerManager>.Instance.Players;

        spawner.SpawnPlayers(PlayersToSpawn);

        yield return null;

        // FindObjectsOfType skips inactive objects, so the hidden single-player ball is left out
        // of the list.
        players = FindObjectsOfType<KeepItRollingPlayer>().ToList();
        foreach (KeepItRollingPlayer player in players)
        {
            proCam.AddCameraTarget(player.transform, 1, 1, 0);
            player.OnDied += AddPlayerToBeRemoved;
        }

        // Update does nothing until this is set, since players is only filled above.
        running = true;

    }

    private void DisableSinglePlayer()
    {
        KeepItRollingPlayer singlePlayer = FindObjectOfType<KeepItRollingPlayer>();
        if (singlePlayer != null)
        {
            proCam.RemoveCameraTarget(singlePlayer.transform, 0);
            singlePlayer.gameObject.SetActive(false);
        }
    }

    private void AddPlayerStatsToEndScreen(KeepItRollingPlayer player, bool winner)
    {
        raceFinishGUI.AddPlayer(player.GetComponent<PlayerName>().MyName, player.GetComponent<ForceColorOfChildren>().Scheme, winner, timeNow, player.GetComponent<BallInput>().PlayerId);
    }

    private void AddPlayerToBeRemoved(KeepItRollingPlayer p)
    {
        // Deaths in the first half second are ignored and the handler stays subscribed.
        if (timeSinceStart < 0.5f)
        {
            return;
        }
        p.OnDied -= AddPlayerToBeRemoved;
        // The last remaining player is never removed, which keeps players non-empty for the winner
        // logic.
        if (players.Count <= 1)
        {
            return;
        }
        AddPlayerStatsToEndScreen(p, false);
        p.stop();
        GameObjectSingleton<Tracker>.Instance.StopTracking(p.transform);
        players.Remove(p);
        proCam.RemoveCameraTarget(p.transform, 0);
    }

    private void SetEndGameState()
    {
        players[0].OnDied -= AddPlayerToBeRemoved;
        // The winner's KillIfLowSpeed is destroyed so it cannot be stopped during the slow-motion
        // ending.
        Destroy(players[0].GetComponent<KillIfLowSpeed>());
        gameController.GameIsOver = true;
        raceWinnerIndicator.SetWinner(players[0]);
        Pusher pusher = FindObjectOfType<Pusher>();
        if (pusher != null)
        {
            pusher.gameObject.SetActive(false);
        }

        Destroy(proCam.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2DForwardFocus>());
        Destroy(proCam.GetComponent<SpeedBasedCustomZoom>());
        Destroy(proCam.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2DZoomToFitTargets>());
        proCam.GetComponent<ZoomLerp>().LerpToZoom(10);
        proCam.OffsetX = 0;
        proCam.OffsetY = 0;
        proCam.HorizontalFollowSmoothness = 0.05f;
        proCam.VerticalFollowSmoothness = 0.05f;

        Com.LuisPedroFonseca.ProCamera2D.CameraTarget target = proCam.GetCameraTarget(players[0].transform);
        target.TargetInfluenceH = 1;
        target.TargetInfluenceV = 1;

        // The physics step is shrunk along with the slowed time scale.
        Time.timeScale = 0.25f;
        Time.fixedDeltaTime = 0.005f;
        StartCoroutine(DeferedGameoverPopup());
        // Disabling the component stops Update, so this method runs once.
        enabled = false;
    }

    // Update is called once per frame
    void Update () {
        timeSinceStart = Time.time - startTime;
        // This is the finishing time, in whole seconds, written to the end screen for each player.
        timeNow = (int)gameController.getSecondsRunning();
        if (!RaceEnabled)
        {            
            return;
        }
        if (!running)
        {            
            return;
        }
        if (!playerHasWon)
        {
            KeepItRollingPlayer FurthestPlayer = players.OrderByDescending(p => p.transform.position.x).FirstOrDefault();
            KeepItRollingPlayer NearestPlayer = players.OrderBy(p => p.transform.position.x).FirstOrDefault();
            // This is the spread between first and last place, used to scale each player's
            // catch-up.
            float totalDistance = Vector2.Distance(FurthestPlayer.transform.position, NearestPlayer.transform.position);

            // The winner is recorded here, and SetEndGameState runs on the following frame.
            if (players.Count == 1)
            {
                KeepItRollingPlayer winner = players[0];
                AddPlayerStatsToEndScreen(winner, true);
                playerHasWon = true;
            }
            else
            {                
                foreach (KeepItRollingPlayer player in players)
                {
                    Rigidbody2D playerPhys = player.GetComponent<Rigidbody2D>();
                    float distanceToLeader = Vector2.Distance(FurthestPlayer.transform.position, player.transform.position);
                    // This is 0 for the leader and 1 for the last player. With the leader at x 20,
                    // a player at 10 and the last at 0, it gives 10/20 = 0.5.
                    float distancefactor = distanceToLeader / totalDistance;
                    // Trailing players get more push, and multiplayerBoost scales it further. At
                    // 60 fps with no boost, the 0.5 player gets a force of 0.5.
                    playerPhys.AddForce(Vector2.right * distancefactor * Time.deltaTime * 60 * (1+ (player.multiplayerBoost/7f*4f)));            

                    float influenceFactor = 1 / (float)players.Count;

                    Com.LuisPedroFonseca.ProCamera2D.CameraTarget target = proCam.GetCameraTarget(player.transform);
                    Com.LuisPedroFonseca.ProCamera2D.CameraTarget focus = proCam.GetCameraTarget(player.ForwardFocus);

                    // With 3 players, influenceFactor is 1/3: the leader gets 1, the last player
                    // 1/3 and a player at 0.5 gets 2/3. An active boost then cuts this to a tenth.
                    float finalFactor = Mathf.Clamp01((1 - influenceFactor) * (1 - distancefactor) + influenceFactor);
                    float boostFactor = finalFactor * (player.multiplayerBoost == 0 ? 1 : 0.1f);

                    target.TargetInfluenceH = boostFactor;
                    target.TargetInfluenceV = boostFactor;

                    focus.TargetInfluenceH = boostFactor;
                    focus.TargetInfluenceV = boostFactor;
                }
            }
        }
        else
        {
            SetEndGameState();            
        }
    }

    /// <summary>
    /// Real-time waits are used because the time scale is 0.25 here, and the final step freezes
    /// time completely.
    /// </summary>
    private IEnumerator DeferedGameoverPopup()
    {
        yield return new WaitForSecondsRealtime(3);
        raceWinnerIndicator.Hide();
        yield return new WaitForSecondsRealtime(0.2f);
        RaceFinishGUI raceFinish = FindObjectOfType<RaceFinishGUI>();
        raceFinish.DisplayWinner(players[0]);
        Time.timeScale = 0;
        Time.fixedDeltaTime = 0f;
    }
}
