// Stand-in for TextMeshPro: a text component that holds its text and colour. Nothing is drawn.
namespace TMPro
{
    public class TextMeshPro : UnityEngine.UI.Graphic
    {
        public string text = "";
    }
}
