/*
 * Recolors a UI Text from the scheme but keeps the text's current alpha, so a fade in progress is
 * not reset.
 */
using UnityEngine;
using UnityEngine.UI;

public class ApplyColorSettingToText : AbstractColorApplier
{

    Text uiText;

    private void Awake()
    {
        uiText = GetComponent<Text>();
    }

    protected override void doApplyColor(ColorSchema schema)
    {
        float alpha = 0;
            alpha = uiText.color.a;

        
        // For MAIN, takeWorldColor picks Color1 over Color2; other categories come from
        // GetColorCategory.
        if (colorToTake == ColorCategory.MAIN)
        {
            Color worldColor = takeWorldColor ? schema.Color1 : schema.Color2;
            worldColor.a = alpha;
            uiText.color = worldColor;
        }
        else
        {

            Color color = schema.GetColorCategory(colorToTake);
           
            color.a = alpha;
            
            uiText.color = color;
        }
    }
}
