// Stand-in for TextMeshPro, which no registry serves: only the members the game's scripts call.
namespace TMPro
{
    public class TMP_Text : UnityEngine.Component
    {
        public string text = "";
        public int maxVisibleCharacters = 99999;
        public void SetText(string sourceText) => text = sourceText;
        public void SetText(string sourceText, bool syncTextInputBox) => text = sourceText;
    }
}
