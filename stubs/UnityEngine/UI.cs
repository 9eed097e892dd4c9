// Stand-in for Unity's UI components (UnityEngine.UI): Text, Image, Button, InputField; they keep what is set.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        static readonly Material sDefaultMaterial = new Material { name = "Default UI Material" };

        public Sprite sprite;
        float mFillAmount = 1f;
        Material mMaterial;

        // Unity keeps the fill within 0 to 1.
        public float fillAmount
        {
            get => mFillAmount;
            set => mFillAmount = Math.Clamp(value, 0f, 1f);
        }

        // With no material set, Unity answers its shared default one.
        public Material material
        {
            get => mMaterial ?? sDefaultMaterial;
            set => mMaterial = value;
        }
    }

    public class Button : Behaviour
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public bool interactable = true;

        // The handlers the scene hooks to the button; a click runs them.
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class InputField : Behaviour
    {
        public string text = "";
        public bool isFocused; // set by the start program or a test when the player is typing in it
    }
}
