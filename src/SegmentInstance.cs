/*
 * Placed on every spawned segment; records the MapSegment prefab it was created from, which
 * placement and the cooldown use.
 */
using UnityEngine;

public class SegmentInstance : MonoBehaviour {

	public MapSegment originalPrefab;

}
