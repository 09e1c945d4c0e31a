/*
 * Creates a powerup display from the prefab under the container, resets its local scale to one
 * after parenting, and returns it.
 */
using UnityEngine;
using UnityEngine.UI;

public class PowerupGUI : MonoBehaviour
{
    [SerializeField]
    private PlayerPowerupDisplay displayPrefab;
    [SerializeField]
    private Transform container;

    public PlayerPowerupDisplay CreateDisplay()
    {
        var display = Instantiate(displayPrefab);
        display.transform.SetParent(container);
        display.transform.localScale = Vector3.one;
        return display;
    }
}
