using System;

/// <summary>
/// Speichert den "Score" eines Spielers im Mehrspieler.
/// </summary>
[Serializable]
public class PlayerStat
{
	public string playerName;
	public ColorSchema Schema;
	/// <summary>
	/// Holds 0 for each new stat; it is not set anywhere in this set of files.
	/// </summary>
	public int WinCount = 0;
	public bool winner;
    /// <summary>
    /// Anzahl der Sekunden, die der Spieler lebte.
    /// </summary>
	public int SecondsDied;
    /// <summary>
    /// Der Unique-Key des Spielers.
    /// </summary>
	public int id;
}
