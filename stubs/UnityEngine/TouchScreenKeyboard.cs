// Stand-in for Unity's TouchScreenKeyboard (UnityEngine): the on-screen keyboard, typed on by the host through Type.
namespace UnityEngine
{
    public partial class TouchScreenKeyboard
    {
        static TouchScreenKeyboard open;

        public string text { get; set; }

        public static TouchScreenKeyboard Open(string text)
        {
            open = new TouchScreenKeyboard();
            open.text = text ?? "";
            return open;
        }

        // The player types: the text of the open keyboard becomes this; false when no keyboard was opened
        public static bool Type(string text)
        {
            if (open == null) return false;
            open.text = text;
            return true;
        }
    }
}
