// Stand-in for Unity's UI (UnityEngine.UI): Text (prints a line when its text changes), Button,
// Toggle, Slider, Image and RawImage. A Toggle or Slider moved by the user calls what the scene
// wired to it (onValueChanged), as the player's `set` command does.
using System;

namespace UnityEngine.UI
{
    public sealed class Text : Behaviour
    {
        string value = "";
        public Color color = Color.white;
        public string text
        {
            get => value;
            set
            {
                if (this.value == (value ?? "")) return;
                this.value = value ?? "";
                if (gameObject.live) Engine.Print($"[text] {name}: {this.value.Replace("\n", "\\n")}");
            }
        }
        public RectTransform rectTransform => transform as RectTransform;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public sealed class Button : Selectable { }

    public sealed class Toggle : Selectable
    {
        public bool isOn;
        public Action<bool> onValueChanged;
    }

    public sealed class Slider : Selectable
    {
        public float value;
        public Action<float> onValueChanged;
    }

    public sealed class Image : Behaviour
    {
        public Sprite sprite;
    }

    public sealed class RawImage : Behaviour
    {
        public Texture texture;
    }
}
