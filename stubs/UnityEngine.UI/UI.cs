// Stand-in for the engine's UI module (UnityEngine.UI): images, texts and buttons, with the
// members that the game's scripts call, and a button's click for the host. Nothing is drawn.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public struct SpriteState
    {
        public Sprite pressedSprite;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public SpriteState spriteState;

        // What a click calls, as the scene sets it; the host clicks an interactable button only.
        public System.Action onClick;
    }
}
