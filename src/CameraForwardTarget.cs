/*
 * Detaches itself from its parent at Start and keeps that parent as the target. Each frame it then
 * sits halfway between the target and the map generator's last segment.
 */
using UnityEngine;

public class CameraForwardTarget : MonoBehaviour {

    MapGenerator mapGen;
    Transform playerTarget;

    MapSegment lastKnownSegment;

    private void Start()
    {
        mapGen = FindObjectOfType<MapGenerator>();
        playerTarget = this.transform.parent;
        transform.SetParent(null);
    }

    private void Update()
    {
        if(lastKnownSegment != mapGen.LastElement)
        {
            transform.position = Vector3.Lerp(playerTarget.position, mapGen.LastElement.transform.position, 0.5f);
        }
    }
}
