/*
 * Recolors a UI Image from the scheme and preserves the image's current alpha.
 */
using UnityEngine;
using UnityEngine.UI;

public class ApplyColorSettingToUiImage : AbstractColorApplier {

    UnityEngine.UI.Image image;
    

    private void Awake()
    {
        image = GetComponent<Image>();
    }

    protected override void doApplyColor(ColorSchema schema)
    {
        float alpha = 0;
        alpha = image.color.a;

        
        // For MAIN, takeWorldColor picks Color1 over Color2; any other category is fetched from
        // the schema, and in both cases only the alpha is carried over.
        if (colorToTake == ColorCategory.MAIN)
        {
            Color c = takeWorldColor ? schema.Color1 : schema.Color2;
            c.a = alpha;
            image.color = c;
        }
        else
        {

            Color color = schema.GetColorCategory(colorToTake);

            color.a = alpha;

            image.color = color;
        }
    }
}
