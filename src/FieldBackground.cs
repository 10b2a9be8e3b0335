/*
 * Sizes the field background on enable and on every screen resize, first swapping in the static
 * sprite when one is set. When the texture is proportionally wider than the screen, the image
 * extends 600 units past both sides; otherwise it extends past the top and bottom.
 */
using UnityEngine;

[RequireComponent(typeof(UnityEngine.UI.Image))]
public class FieldBackground : MonoBehaviour
{
    UnityEngine.UI.Image image;


    public static Sprite background;


    void Awake()
    {
        image = GetComponent<UnityEngine.UI.Image>();
        UIAssistant.onScreenResize += this.LoadBackground;
    }
    /// <summary>
    /// Unsubscribes so the static event stops calling this destroyed component.
    /// </summary>
    void OnDestroy()
    {
        UIAssistant.onScreenResize -= this.LoadBackground;

    }
    void OnEnable()
    {
        LoadBackground();
    }
    void LoadBackground()
    {
        if (background != null)
            image.sprite = background;

        // A sprite must exist by now; e.g. a 2048x1024 texture gives 2.0, and a 1920x1080 screen
        // gives 1.78, so the image grows sideways.
        var tex = image.sprite.texture;
        float texture_ratio = 1f * tex.width / tex.height;
        float screen_ratio = 1f * Screen.width / Screen.height;
        var tr = transform as RectTransform;
        if (texture_ratio > screen_ratio)
        {
            tr.offsetMin = new Vector2(-600, 0);
            tr.offsetMax = new Vector2(600, 0);
        }
        else
        {
            tr.offsetMin = new Vector2(0, -600);
            tr.offsetMax = new Vector2(0, 600);
        }
    }
}
