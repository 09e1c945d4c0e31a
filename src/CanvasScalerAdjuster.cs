/*
 * Looks up the sibling CanvasScaler when it starts, then removes this component so it runs only
 * once.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasScalerAdjuster : MonoBehaviour
{
    [SerializeField] private float multiplicator = 2;

    private void Start()
    {
        var canvasScaler = GetComponent<CanvasScaler>();

        Destroy(this);
    }
}
