/*
 * Recolors a sprite from the scheme but keeps the sprite's own alpha, so a fade set elsewhere
 * survives a scheme switch.
 */
using UnityEngine;

public class ApplyColorSettingToSprite : AbstractColorApplier
{

    SpriteRenderer spriteRenderer;

    protected void Awake()
    {
        spriteRenderer = this.GetComponent<SpriteRenderer>();
    }

    protected override void doApplyColor(ColorSchema schema)
    {
        float alpha = 0;
        alpha = spriteRenderer.color.a;
        // For MAIN, takeWorldColor picks between the two world colors; any other category is
        // looked up on the schema.
        if (colorToTake == ColorCategory.MAIN)
        {

            Color worldColor = takeWorldColor ? schema.Color1 : schema.Color2;

            worldColor.a = alpha;
            spriteRenderer.color = worldColor;
        }
        else
        {

            Color color = schema.GetColorCategory(colorToTake);

            color.a = alpha;

            spriteRenderer.color = color;
        }
        
    }
}
