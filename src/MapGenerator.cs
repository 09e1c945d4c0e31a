/*
 * Builds an endless map along x. Each frame, unless ManualMode is set, it checks the distance to
 * the last segment and, when it is close enough, takes another segment from the pool. Segments are
 * chosen by a hardness level derived from the camera's points, weighted by frequentness, and
 * filtered by the previous segment's shouldNotComeDirectlyBefore list and by a cooldown on
 * recently used segments. Each piece is placed edge to edge after the previous one using the
 * prefabs' totalBounds.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using Com.LuisPedroFonseca.ProCamera2D;

public class MapGenerator : MonoBehaviour {


	private GameObjectPool elementPool;

	public List<MapSegment> mapSegments;
	public Transform parentToSpawnIn;
	public CameraDistance cam;
	public SegmentInstance LastElement {
		get;
		private set;
	}

	[SerializeField] private bool ManualMode = false;
	public bool adjustScaleToParent = false;


	/// <summary>
	/// Each hardness maps to a list that holds every segment frequentness times, so a uniform pick
	/// favours frequent ones; frequentness 3 is three times as likely as 1.
	/// </summary>
	private readonly Dictionary<int, List<MapSegment>> prefabListByHardness = new Dictionary<int, List<MapSegment>>();
	private int maxHardness {
		get {
			// Max throws on an empty key set, so mapSegments must contain at least one segment
			// before Start.
			return prefabListByHardness.Keys.Max();
		}
	}
	
	ProCamera2D proCamera2D;
	void Start () {
		proCamera2D = FindObjectOfType<ProCamera2D>();
		elementPool = gameObject.AddComponent<GameObjectPool>();

		setupPrefabList();
	}

	private void setupPrefabList() {
		foreach (MapSegment segent in mapSegments) {

			List<MapSegment> list;
			if (!prefabListByHardness.TryGetValue(segent.hardness, out list)) {
				list = new List<MapSegment>();
				prefabListByHardness[segent.hardness] = list;
			}

			for (int i = 0; i < segent.frequentness; i++) {
				list.Add(segent);
			}
		}

	}
	

	void Update () {
		if (!ManualMode && shouldExtendMap()) {
			extendMap();
		}
	}


	bool shouldExtendMap() {
		if (LastElement == null) {
			return true;
		}
		Vector2 distanceToPlayer = distanceOfLastElementToPlayer();

		// Extends while the x distance to the last segment, minus half of that segment's width, is
		// less than two screen widths.
		return distanceToPlayer.x < proCamera2D.ScreenSizeInWorldCoordinates.x * 2;
	}

	Vector2 distanceOfLastElementToPlayer() {
		return cam.distanceFrom(LastElement.transform) - Vector3.right * LastElement.originalPrefab.totalBounds.extents.x;
	}
	
	void extendMap () {
		MapSegment prefabType = null;
		Transform instance = spawnPrefab(out prefabType);
			
		Vector3 scaleOldInstance = instance.localScale;
		GameObject instanceGO = instance.gameObject;

		// A pooled instance that comes back already has SegmentInstance, so this setup runs only
		// once per instance. The MapSegment copy is removed, and its data is then read through
		// originalPrefab.
		bool shouldSetSegmentInstance = instanceGO.GetComponent<SegmentInstance>() == null;
		if (shouldSetSegmentInstance) {
			PutObjectBackInPoolIfOutOfSight putBackIntoPool = instanceGO.AddComponent<PutObjectBackInPoolIfOutOfSight>();
			putBackIntoPool.pool = elementPool;
			putBackIntoPool.cam = cam;

			MapSegment original = instanceGO.GetComponent<MapSegment>();
			SegmentInstance segInstance = instanceGO.AddComponent<SegmentInstance>();
			segInstance.originalPrefab = prefabType;

			Destroy(original);
		}

		// Setting parent keeps the world pose and changes the local values, so the rotation is
		// saved beforehand and restored afterwards.
		Quaternion rot = instance.localRotation;
		instance.parent = parentToSpawnIn;
		instance.localPosition = posForNewInstance(instance);
		instance.localRotation = rot;

		if (adjustScaleToParent) {
			instance.localScale = scaleOldInstance;
		}

		instanceGO.SetActive(true);

		LastElement = instanceGO.GetComponent<SegmentInstance>();
		ReduceRestrictions();
		// Segments with SegmentsBeforRepeatable of 0 or less get no cooldown. With a value of 3,
		// the segment is excluded from the next three picks: each later extendMap lowers the count
		// by one and removes it at 0.
		if (LastElement.originalPrefab.SegmentsBeforRepeatable <= 0) {
			return;
		}
		if (RestrictedTiles.ContainsKey(LastElement.originalPrefab)) {
			return;
		}
		RestrictedTiles.Add(LastElement.originalPrefab, new DictValue(LastElement.originalPrefab.SegmentsBeforRepeatable));
	}

	/// <summary>
	/// The counter sits in a class so it can be decremented in place while stored in the
	/// dictionary.
	/// </summary>
	private Dictionary<MapSegment, DictValue> RestrictedTiles = new Dictionary<MapSegment, DictValue>();
	private class DictValue {
		public int iValue;
		public DictValue(int v) {
			iValue = v;
		}
	}
	void ReduceRestrictions() {
		// Loops over a copy because entries are removed during the loop.
		KeyValuePair<MapSegment, DictValue>[] entries = RestrictedTiles.ToArray();
		foreach (KeyValuePair<MapSegment, DictValue> keyValue in entries) {
			keyValue.Value.iValue--;
			if (keyValue.Value.iValue <= 0) {
				RestrictedTiles.Remove(keyValue.Key);
			}
		}
	}


	Vector2 posForNewInstance(Transform instance) {
		SegmentInstance newInstance = instance.GetComponent<SegmentInstance>();
		// The first segment starts at zero. After that, the new position is the previous position
		// plus the previous segment's right offset plus the new segment's left offset; two
		// segments 10 wide with bounds centred on 0 end up 10 apart.
		return (LastElement == null ? Vector3.zero : LastElement.transform.localPosition + displacementOfSegment(LastElement.originalPrefab, false)) + displacementOfSegment(newInstance.originalPrefab, true);
	}

	Vector3 displacementOfSegment(MapSegment s, bool isRight) {
		return new Vector3(s.totalBounds.size.x / 2 - s.totalBounds.center.x * (isRight ? 1 : -1), 0);
	}
	
	
	public Transform spawnPrefab(out MapSegment prefabType) {
		MapSegment p = null;
		List<MapSegment> keyList = new List<MapSegment>(RestrictedTiles.Keys);
		do {
			List<MapSegment> selectedList = currentPrefabSet();
			p = selectedList[Random.Range(0, selectedList.Count)];
		} while (LastElement != null && (LastElement.originalPrefab.shouldNotComeDirectlyBefore.Contains(p) || keyList.Contains(p)));

		prefabType = p;
		return elementPool.requestInstance(p.transform);
	}



	List<MapSegment> currentPrefabSet() {
		int hardness = currentHardness();
		int index = 0;

		// At the top hardness, or with a 50% chance when hardness is above 0, a level from 0 to
		// hardness is drawn uniformly. Otherwise the current level is used. Below the maximum,
		// hardness 2 therefore yields 2 with probability 2/3.
		if (hardness == maxHardness || (hardness != 0 && Random.Range(0, 2) == 0)) {
			index = Random.Range(0, hardness + 1);
		}
		else {
			index = hardness;
		}

		if (prefabListByHardness.ContainsKey(index)) {
			return prefabListByHardness[index];
		}
		// A drawn level that has no segments falls back to level 0, so level 0 is expected to
		// exist.
		return prefabListByHardness[0];
	}

	int currentHardness() {
		const int hardnessDelta = 200;
		float points = cam.PointsRelativeToDistance;
		int hardness = 0;
		
		if (points < 8f) {
			hardness = 0;
		}
		else if(points < hardnessDelta / 3) {
			hardness = 1;
		}
		else {
			// Under 8 points gives 0, and under 66 (200/3 in integer math) gives 1. After that the
			// result is (points + 190) / 200: 66 gives 1, 210 gives 2 and 410 gives 3.
			hardness = ((int)points + hardnessDelta - 10) / hardnessDelta;
		}

		// Any level without segments, including gaps in the numbering, becomes the highest level
		// that exists.
		return prefabListByHardness.ContainsKey(hardness) ? hardness : maxHardness;
	}

}
