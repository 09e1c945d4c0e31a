/*
 * Defines a Light2D event callback that receives the light and the object in its light, and the
 * enter, stay and exit kinds.
 */
using UnityEngine;

public delegate void Light2DEvent(Light2D lightObject, GameObject objectInLight);

public enum LightEventListenerType
{
    OnEnter,
    OnStay,
    OnExit
}
