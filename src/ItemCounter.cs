/*
 * Shows one profile item count in a Text label; every counter joins a static action, so RefreshAll
 * updates all of them at once.
 */
using UnityEngine;

[RequireComponent(typeof(UnityEngine.UI.Text))]
public class ItemCounter : MonoBehaviour
{
    UnityEngine.UI.Text label;
    public string itemID;

    /// <summary>
    /// Starts as an empty delegate, so invoking it with no subscribers cannot fail.
    /// </summary>
    public static System.Action refresh = delegate { };
    void Awake()
    {
        label = GetComponent<UnityEngine.UI.Text>();
        refresh += Refresh;
    }
    void OnDestroy()
    {
        refresh -= Refresh;
    }
    void OnEnable()
    {
        Refresh();
    }
    public void Refresh()
    {
        if (!label)
            return;
        // Without a loaded profile the label shows zero.
        if(ProfileAssistant.main.local_profile != null)
            label.text = ProfileAssistant.main.local_profile[itemID].ToString();
        else
            label.text = 0.ToString();
    }
    public static void RefreshAll()
    {
        refresh();
    }
}
