// Stand-in for Unity's UnityEngine.UI.Button: a Selectable with an onClick event. A click (by the Player or a test) is
// onClick.Invoke() on an active, interactable button; scene builders bind onClick as Unity's persistent listeners do.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        [SerializeField] private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return m_OnClick; }
        }
    }
}
