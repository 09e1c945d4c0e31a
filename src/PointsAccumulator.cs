/*
 * Accumulates score while the game runs. Each frame adds points in proportion to the player's
 * rightward speed, and callers can add bonus points, which are announced through
 * OnAddedBonusPoints before being added. Setting gameIsRunning to false freezes both paths.
 */
using System;
using UnityEngine;

public class PointsAccumulator : MonoBehaviour
{
    private static PointsAccumulator _instance;
    public KeepItRollingPlayer player;

    public bool gameIsRunning = true;

    public int pointsPerMeter = 10;
    /// <summary>
    /// Caches the first PointsAccumulator found in the scene on first access.
    /// </summary>
    public static PointsAccumulator Instance => _instance != null ? _instance : (_instance = FindObjectOfType<PointsAccumulator>());

    public float Points { get; private set; }

    public event Action<float> OnAddedBonusPoints;

    private void Update()
    {
        if (!gameIsRunning)
            return;

        var playerVelocity = player.Velocity.x;
        // Example: a speed of 5 over a 0.02 s frame at 10 points per meter adds 1 point.
        if (playerVelocity > 0)
            Points += pointsPerMeter * Time.deltaTime * player.Velocity.x;
    }

    public void addBonusPoints(float extraPoints)
    {
        if (!gameIsRunning)
            return;

        if (OnAddedBonusPoints != null)
            OnAddedBonusPoints(extraPoints);

        Points += extraPoints;
    }

    public void reset()
    {
        Points = 0;
    }
}
