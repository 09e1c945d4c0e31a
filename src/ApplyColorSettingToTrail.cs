/*
 * Paints a trail in one solid scheme color, with start and end set to the same value; unlike the
 * sprite and text appliers it keeps no existing alpha.
 */
using UnityEngine;

public class ApplyColorSettingToTrail : AbstractColorApplier {


    TrailRenderer myRenderer;

    protected void Awake()
    {
        myRenderer = GetComponent<TrailRenderer>();
    }

    protected override void doApplyColor(ColorSchema schema)
    {
        Color c;
        if (colorToTake == ColorCategory.MAIN)
        {
            c = takeWorldColor ? schema.Color1 : schema.Color2;
        }
        else
        {
            c = schema.GetColorCategory(colorToTake);
        }
        myRenderer.startColor = c;
        myRenderer.endColor = c;
    }
}
