/*
 * Each physics step moves this object to the world point under Target's screen position. About
 * half a second after Start, the players are collected. From then on, any player that is not
 * stopped and sits left of MinPoint is snapped back to its x and given a small rightward impulse.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class Pusher : MonoBehaviour
{

    [SerializeField]
    Transform Target;

    [SerializeField]
    Transform MinPoint;

    Rigidbody2D rigid;

    Camera cam;

    List<KeepItRollingPlayer> players;

    void Start()
    {
        cam = Camera.main;
        rigid = GetComponent<Rigidbody2D>();
        StartCoroutine(DefferedFindPlayers());
    }

    IEnumerator DefferedFindPlayers()
    {
        yield return new WaitForSeconds(.5f);
        players = FindObjectsOfType<KeepItRollingPlayer>().ToList();
    }

    void FixedUpdate()
    {
        // Target.position is read as screen coordinates, then z is flattened to the 2D plane.
        Vector3 pos = cam.ScreenToWorldPoint(Target.position);
        pos.z = 0;
        transform.position = pos;

        if (players != null)
        {

            foreach (var player in players)
            {
                if (!player.DoStop)
                {
                    var playerPos = player.transform.position;

                    // For example, a player at x -3 with MinPoint at -2 is moved to -2 and nudged
                    // right.
                    if (playerPos.x < MinPoint.position.x)
                    {
                        playerPos.x = MinPoint.position.x;
                        player.transform.position = playerPos;
                        player.GetComponent<Rigidbody2D>().AddForce(Vector3.right * 0.2f, ForceMode2D.Impulse);
                    }
                }
            }
        }
    }
}
