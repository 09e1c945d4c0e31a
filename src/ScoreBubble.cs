/*
 * UI element for one score entry. It applies a ColorSchema's primary and secondary colors to its
 * two images, sets its preferred width, and shows the score as text.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreBubble : MonoBehaviour
{
    [SerializeField] private Image mainColorImage;
    [SerializeField] private Image secondaryColorImage;
    [SerializeField] private LayoutElement layoutElement;

    [SerializeField] private Text scoreText;

    public void ApplyColor(ColorSchema schema)
    {
        mainColorImage.color = schema.Color1;
        secondaryColorImage.color = schema.Color2;

        // The text is colored only when present, and it takes the schema's first background color.
        if (scoreText != null) scoreText.color = schema.GetColorCategory(ColorCategory.Interface_Primary);
    }

    public void ApplySize(float barSize)
    {
        layoutElement.preferredWidth = barSize;
    }

    public void ApplyScore(float score)
    {
        scoreText.text = score.ToString();
    }
}
