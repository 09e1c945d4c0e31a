/*
 * Writes the application version, prefixed with "v ", into this object's Text on start.
 */
using UnityEngine;
using UnityEngine.UI;

public class VersionNumberDisplay : MonoBehaviour
{
    private void Start()
    {
        GetComponent<Text>().text = "v " + Application.version;
    }
}
