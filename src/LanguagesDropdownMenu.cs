/*
 * Fills a dropdown with the available languages, selects the current one, and switches the
 * language when the user picks another.
 */
using UnityEngine;
using System.Linq;

[RequireComponent(typeof(UnityEngine.UI.Dropdown))]
public class LanguagesDropdownMenu : MonoBehaviour
{
    UnityEngine.UI.Dropdown menu;

    void Awake()
    {
        menu = GetComponent<UnityEngine.UI.Dropdown>();
        menu.options = LocalizationAssistant.main.languages.Select(x => new UnityEngine.UI.Dropdown.OptionData(x.ToString())).ToList();
        // Set before the listener is added, so this initial selection does not trigger a language
        // change.
        menu.value = LocalizationAssistant.main.languages.IndexOf(LocalizationAssistant.main.current_language);
        menu.onValueChanged.AddListener(OnValueChanged);
    }
    void OnValueChanged(int value)
    {
        LocalizationAssistant.main.LearnLanguage(LocalizationAssistant.main.languages[value]);
        // Item counters redraw after the switch.
        ItemCounter.RefreshAll();
    }
}
