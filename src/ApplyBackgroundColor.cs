/*
 * Maps a scheme's two background colors onto the gradient background, BackgroundColor1 at the
 * bottom and BackgroundColor2 at the top, then has the gradient refresh its colors.
 */
using UnityEngine;

public class ApplyBackgroundColor : AbstractColorApplier {

    private GradientVertexBackground background;

    private void Awake()
    {
        background = GetComponent<GradientVertexBackground>();
    }

    protected override void doApplyColor(ColorSchema schema)
    {
        background.bottomColor = schema.BackgroundColor1;
        background.topColor = schema.BackgroundColor2;
        background.updateColors();
    }
}
