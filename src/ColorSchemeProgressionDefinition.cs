/*
 * Pairs a ColorSchema with a length and a start point that is hidden in the inspector.
 */
using UnityEngine;

[System.Serializable]
public struct ColorSchemeProgressionDefinition
{
    public ColorSchema schema;
    [HideInInspector]
    public float startPoints;
    public float length;
}
