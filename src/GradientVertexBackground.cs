/*
 * Sets vertex colors on the attached mesh at Start and on each updateColors call: vertices 0 and 2
 * get topColor, 1 and 3 bottomColor.
 */
using UnityEngine;

public class GradientVertexBackground : MonoBehaviour
{
    public Color topColor;
    public Color bottomColor;

    void Start()
    {
        updateColors();
    }

    public void updateColors()
    {
        var mesh = GetComponent<MeshFilter>().mesh;

        var colors = new Color[mesh.vertices.Length];

        colors[0] = topColor;
        colors[1] = bottomColor;
        colors[2] = topColor;
        colors[3] = bottomColor;

        mesh.colors = colors;
    }
}
