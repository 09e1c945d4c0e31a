/*
 * Settings holder that survives scene loads. It reads the perspective-camera flag from the save
 * file and, at Start, builds a lookup from each color name to its pair of materials.
 */
using UnityEngine;
using System.Collections.Generic;

public class SettingsController : MonoBehaviour {

    [SerializeField]
    ColorSchema scheme;

    public Material worldMaterial;

    public Material[] otherMaterialToColor;

    public Material otherWorldMaterial;

    public Material[] worldMaterialsToColor;

    public string[] colors;

    public string[] backgroundMusicNames;
    public AudioClip[] backgroundMusics;

    Dictionary<string, Material[]> colorToMaterials;
    // Use this for initialization
    void Start() {
        DontDestroyOnLoad(gameObject);
        setupColorDict();
    }


    public bool isPerspectiveCamera()
    {
        // Only a stored 1 counts as true; a missing key reads as 0.
        return SYMETRO.SaveX.SaveFactory.SaveFile.GetInt("perspectiveCamera", 0) == 1;
    }




    void setupColorDict()
    {
        colorToMaterials = new Dictionary<string, Material[]>();
        // The arrays are parallel: colors[i] pairs worldMaterialsToColor[i] with
        // otherMaterialToColor[i], so both material arrays must be at least as long as colors. A
        // repeated color name makes Add throw.
        for (int i = 0; i < colors.Length; i++)
        {
            string s = colors[i];

            colorToMaterials.Add(s, new Material[]{ worldMaterialsToColor[i], otherMaterialToColor[i]});
        }
    }
}
