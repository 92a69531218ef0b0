// Stand-in for the TextMesh Pro package: text, dropdown and the input validator base.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : Behaviour
    {
        public string text = "";
        public override string ToString() => $"Text \"{text.Replace("\n", "\\n")}\"";
    }

    public class TMP_Dropdown : Behaviour
    {
        public int value;
        public override string ToString() => $"TMP_Dropdown value {value}";
    }

    public abstract class TMP_InputValidator : ScriptableObject
    {
        public abstract char Validate(ref string text, ref int pos, char ch);
    }
}
