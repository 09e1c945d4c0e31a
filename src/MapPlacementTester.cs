/*
 * Places segments from a MapGenerator's list side by side so pairs can be inspected and cycled
 * with the keyboard. A main segment is spawned at the origin, and spawning it always respawns a
 * next segment, which a coroutine positions against the main one using both segments' totalBounds.
 * Up and Down step the next index, skipping segments the main one blacklists, while Left, Right
 * and Space change the main segment. When TriggerAllOnSpawn is set, every MoveOnTriggerEnter and
 * FallingRigidAfterCollision under a spawned segment is fired at once so its end state shows.
 * OnGUI prints the current names and index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MapPlacementTester : MonoBehaviour {

    
    [SerializeField]
    private bool spawnInFront = true;

    [SerializeField]
    MapSegment MainSegment;
    [SerializeField]
    int MainSegmentIndex;
    [SerializeField]
    MapSegment NextSegment;
    [SerializeField]
    int NextSegmentIndex;
    [SerializeField]
    bool TriggerAllOnSpawn = true;

    [SerializeField]
    private bool skipAlreadyBlacklistedTiles = true;

    private MapSegment currentMainSegment;
    private MapSegment currentNextSegment;

    /// <summary>
    /// Start fetches this from the same GameObject, and every spawn and key handler reads
    /// mapSegments and parentToSpawnIn through it.
    /// </summary>
    private MapGenerator mapGenerator;

	// Use this for initialization
	void Start () {
		mapGenerator = GetComponent<MapGenerator>();

        // At Start there is no current segment yet, so this returns at once.
        RemoveCurrentMainSegment();
        SpawnMainSegment();
        
	}

    private void RemoveCurrentMainSegment()
    {
        if(currentMainSegment == null)
        {
            return;
        }
        Destroy(currentMainSegment.gameObject);
    }
    private void SpawnMainSegment()
    {
        // The serialized MainSegment is overwritten from the index, which is not range-checked
        // here.
        MainSegment = mapGenerator.mapSegments[MainSegmentIndex];
        currentMainSegment = Instantiate<MapSegment>(MainSegment);
        // SetParent keeps the world transform, so the following lines reset the local rotation and
        // scale to the prefab's and place the copy at the parent's origin.
        currentMainSegment.transform.SetParent(mapGenerator.parentToSpawnIn);        
        currentMainSegment.transform.localEulerAngles = MainSegment.transform.localEulerAngles;
        currentMainSegment.transform.localScale = MainSegment.transform.localScale;
        currentMainSegment.transform.localPosition = Vector3.zero;

        if (TriggerAllOnSpawn)
        {
            MoveOnTriggerEnter[] moves = currentMainSegment.GetComponentsInChildren<MoveOnTriggerEnter>();
            foreach (MoveOnTriggerEnter move in moves)
            {
                move.Move();
            }
            FallingRigidAfterCollision[] falls = currentMainSegment.GetComponentsInChildren<FallingRigidAfterCollision>();
            foreach (FallingRigidAfterCollision fall in falls)
            {
                fall.MakeNotKinematic();
            }
        }
        
        RemoveCurrentNextSegment();
        // Any change of main segment also respawns the next one, so it sits against the new main
        // segment's bounds.
        SpawnNextSegment(false);
    }

    private void RemoveCurrentNextSegment()
    {
        if (currentNextSegment == null)
        {
            return;
        }
        Destroy(currentNextSegment.gameObject);
    }
    private void SpawnNextSegment(bool selectPrefab = true)
    {        
        NextSegment = mapGenerator.mapSegments[NextSegmentIndex];

        currentNextSegment = Instantiate<MapSegment>(NextSegment);
        currentNextSegment.transform.SetParent(mapGenerator.parentToSpawnIn);

        currentNextSegment.transform.localEulerAngles = NextSegment.transform.localEulerAngles;
        currentNextSegment.transform.localScale = NextSegment.transform.localScale;


        // The coroutine runs synchronously up to its first yield, so the position is set before
        // this returns. The triggers fire one frame later.
        StartCoroutine(DefferedCorrect());
    }

    private IEnumerator DefferedCorrect()
    {
        Vector3 pos = Vector3.zero;

        if (spawnInFront)
        {
            // The next segment goes in front: the main segment's right edge (center + extents)
            // plus the next segment's extents minus its center. With main center 1 and extents 5,
            // and next center 1 and extents 3, this gives 6 + 2 = 8.
            pos.x = currentMainSegment.totalBounds.extents.x
            + currentMainSegment.totalBounds.center.x
            + (currentNextSegment.totalBounds.extents.x - currentNextSegment.totalBounds.center.x);
        }
        else
        {
            // Mirror case: the main segment's left edge (center − extents) minus the next
            // segment's extents and center. With the same numbers, -4 − 4 = -8.
            pos.x = -currentMainSegment.totalBounds.extents.x
            + currentMainSegment.totalBounds.center.x
            - (currentNextSegment.totalBounds.extents.x + currentNextSegment.totalBounds.center.x);
        }
        currentNextSegment.transform.localPosition = pos;

        yield return null;

        if (TriggerAllOnSpawn)
        {
            MoveOnTriggerEnter[] moves = currentNextSegment.GetComponentsInChildren<MoveOnTriggerEnter>();
            foreach (MoveOnTriggerEnter move in moves)
            {
                move.Move();
            }
            FallingRigidAfterCollision[] falls = currentNextSegment.GetComponentsInChildren<FallingRigidAfterCollision>();
            foreach(FallingRigidAfterCollision fall in falls)
            {
                fall.MakeNotKinematic();
            }
        }

        
	}
	
	// Update is called once per frame
	void Update () {
        // Saved so the index can be put back when no allowed segment is found.
        int tempIndex = NextSegmentIndex;

        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            // This steps up until a segment not in the main segment's shouldNotComeDirectlyBefore
            // list is found, or steps once when skipping is off. With 5 segments, index 2, and 3
            // and 4 blacklisted, 3 fails, then 4 fails at the last index, and the index reverts to
            // 2. The next segment is respawned even if the index is unchanged.
            while(NextSegmentIndex < (mapGenerator.mapSegments.Count - 1))
            {
                NextSegmentIndex += 1;
                if (skipAlreadyBlacklistedTiles)
                {
                    if (!currentMainSegment.shouldNotComeDirectlyBefore.Contains(mapGenerator.mapSegments[NextSegmentIndex]))
                    {
                        break;
                    }
                }
                else
                {
                    break;
                }
                if (NextSegmentIndex >= (mapGenerator.mapSegments.Count - 1))
                {
                    NextSegmentIndex = tempIndex;
                    break;
                }
            }
            RemoveCurrentNextSegment();
            SpawnNextSegment();
        }
        else if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            // Same search downward toward index 0, reverting if index 0 is reached while still
            // blacklisted.
            while (NextSegmentIndex > 0)
            {
                NextSegmentIndex -= 1;
                if (skipAlreadyBlacklistedTiles)
                {
                    if (!currentMainSegment.shouldNotComeDirectlyBefore.Contains(mapGenerator.mapSegments[NextSegmentIndex]))
                    {
                        break;
                    }
                }
                else
                {
                    break;
                }
                if (NextSegmentIndex <= 0 )
                {
                    NextSegmentIndex = tempIndex;
                    break;
                }
            }
            RemoveCurrentNextSegment();
            SpawnNextSegment();
        }

        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            // Clamping keeps the index in range; at either end, the same segment is simply
            // respawned.
            MainSegmentIndex = Mathf.Clamp(MainSegmentIndex + 1, 0, mapGenerator.mapSegments.Count-1);
            RemoveCurrentMainSegment();
            SpawnMainSegment();
        }
        else if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            MainSegmentIndex = Mathf.Clamp(MainSegmentIndex - 1, 0, mapGenerator.mapSegments.Count - 1);
            RemoveCurrentMainSegment();
            SpawnMainSegment();
        }

        if (Input.GetKeyDown(KeyCode.Space))
        {
            // This resets the next index to 0 without the blacklist check, then respawns both
            // segments.
            NextSegmentIndex = 0;
            RemoveCurrentMainSegment();
            SpawnMainSegment();
        }
        
    }

    private void OnGUI()
    {
        GUILayout.BeginArea(new Rect(16f, 16f, Screen.width-32, Screen.height - 32));
        GUILayout.Label("Base Tile: " + currentMainSegment.name);
        // This shows the next index against the last valid index.
        GUILayout.Label("Next Tile: " + NextSegmentIndex + "/" + (mapGenerator.mapSegments.Count - 1));
        GUILayout.Label("Next Tile: " + currentNextSegment.name);
        GUILayout.EndArea();
    }
}
