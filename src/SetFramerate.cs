/*
 * Sets Application.targetFrameRate on Awake to the serialized value, 60 by default.
 */
using UnityEngine;

public class SetFramerate : MonoBehaviour {
    [SerializeField]
    private int frameRate = 60;

    void Awake () {
        Application.targetFrameRate = frameRate;
    }
}
