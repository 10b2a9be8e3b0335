// Stand-in for UnityEngine.UI and UnityEngine.Events (plain): widgets are components holding the
// values the game reads and writes; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems { }
namespace UnityEngine.SceneManagement { }

namespace UnityEngine.Events
{
    public class UnityEvent<T0>
    {
        event Action<T0> listeners;
        public void AddListener(Action<T0> call) { listeners += call; }
        public void Invoke(T0 arg) { listeners?.Invoke(arg); }
    }
}

namespace UnityEngine.UI
{
    public class UIBehaviour : MonoBehaviour { }

    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
    }

    public class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        public string text = "";
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture;
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable { }

    public class InputField : Selectable
    {
        public string text = "";
    }

    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public string text;
            public OptionData(string text) { this.text = text; }
        }

        public class DropdownEvent : UnityEngine.Events.UnityEvent<int> { }

        int _value;
        public List<OptionData> options = new List<OptionData>();
        public DropdownEvent onValueChanged = new DropdownEvent();

        /// <summary>A new value is passed to onValueChanged, as when the player picks an option.</summary>
        public int value
        {
            get { return _value; }
            // Unity's Dropdown clamps the value to the option indices and refreshes its caption;
            // this stub stores any number and only raises onValueChanged.
            set { if (_value == value) return; _value = value; onValueChanged.Invoke(value); }
        }
    }
}
