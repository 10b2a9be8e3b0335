/*
 * Publishes the field's size, anchored position and parent size as static values for other code,
 * then has the game camera react to them each time the field is enabled.
 */
using UnityEngine;


[RequireComponent(typeof(RectTransform))]
public class FieldArea : MonoBehaviour
{
    static FieldArea _main;
    public static FieldArea main
    {
        get
        {
            // Falls back to a scene search when no instance has registered yet; OnEnable later
            // overwrites it.
            if (!_main)
                _main = FindObjectOfType<FieldArea>();
            return _main;
        }
        set
        {
            _main = value;
        }
    }
    private RectTransform rect;
    public static Vector2 position;
    public static Vector2 size;
    public static Vector2 screen_size;

    void Awake()
    {
        rect = transform as RectTransform;
        var img = GetComponent<UnityEngine.UI.Image>();
        if (img)
            img.enabled = false;
    }

    void OnEnable()
    {
        main = this;
        UpdateParameters();
        // Runs after UpdateParameters so the camera reads fresh values.
        GameCamera.main.OnScreenResize();
    }

    public void UpdateParameters()
    {
        size = rect.rect.size;
        position = rect.anchoredPosition;
        // The parent must be a RectTransform, or the cast gives null and this line throws.
        screen_size = (rect.parent as RectTransform).rect.size;
    }
}
