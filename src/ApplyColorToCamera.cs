/*
 * On each scheme switch, sets the camera's clear color to the scheme's second color.
 */
using UnityEngine;

public class ApplyColorToCamera : AbstractColorApplier {
   
    
    Camera cam;

    protected override void doApplyColor(ColorSchema schema)
    {
        cam = GetComponent<Camera>();

        cam.backgroundColor = schema.Color2;
    }
}
