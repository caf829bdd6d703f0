/*
 * Sizes a digit image by a scale factor and copies the size into its LayoutElement minimums so
 * layouts reserve that space.
 */
using UnityEngine;
using UnityEngine.UI;

public class SingleDigit : MonoBehaviour
{
    [SerializeField] private Image image;
    [SerializeField] private LayoutElement layoutElement;
    [SerializeField] private RectTransform rectTransform;
    [SerializeField]
    [HideInInspector] private float scale;

    /// <summary>
    /// The image is reset to native size first, so scaling does not compound: a 40x60 sprite at
    /// scale 0.5 becomes 20x30.
    /// </summary>
    public float Scale
    {
        get { return scale;  }
        set
        {
            scale = value;
            if (image != null)
            {
                image.SetNativeSize();
                var sizeDelta = rectTransform.sizeDelta * scale;
                rectTransform.sizeDelta = sizeDelta;
                if (layoutElement != null && rectTransform != null)
                {
                    layoutElement.minWidth = rectTransform.sizeDelta.x;
                    layoutElement.minHeight = rectTransform.sizeDelta.y;
                }
            }
        }
    }
    
    /// <summary>
    /// Editor reset gathers the sibling components and applies scale 1.
    /// </summary>
    private void Reset()
    {
        image = GetComponent<Image>();
        layoutElement = GetComponent<LayoutElement>();
        rectTransform = GetComponent<RectTransform>();
        Scale = 1f;
    }    
}
