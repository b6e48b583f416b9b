/*
 * A plain stand-in for Unity's UnityEngine.UI namespace, not Unity itself: the UI components that
 * the game's scripts touch, holding their state; nothing is drawn.
 */
using UnityEngine.Events;

namespace UnityEngine.UI {

    public class Image : Behaviour {
        public Sprite sprite;
        public Color color = Color.white;

        // There is no layout here, so the native size changes nothing.
        public void SetNativeSize() {
        }
    }

    public class Text : Behaviour {
        public string text;
    }

    public class Button : Behaviour {
        public UnityEvent onClick = new UnityEvent();
    }

    public class RectMask2D : Behaviour {
    }
}
