using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class MapSegment : MonoBehaviour{

	/// <summary>
	/// Segments in this list never spawn right after this one.
	/// </summary>
	public List<MapSegment> shouldNotComeDirectlyBefore;
	/// <summary>
	/// Zero or less means no cooldown; otherwise this many later spawns must pass before it
	/// repeats.
	/// </summary>
	public int SegmentsBeforRepeatable = 0;

	public Bounds totalBounds;
	/// <summary>
	/// The hardness. The higher it is, the harder it gets
	/// </summary>
	public int hardness = 10;

	/// <summary>
	/// The frequentness. The higher the frequentnessthe more frequently this should be spawned
	/// </summary>
	public int frequentness = 1;

}
