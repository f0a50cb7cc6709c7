// Stands in for TMPro.TextMeshProUGUI (TextMeshPro): the text component of UI objects.
namespace TMPro
{
    /// <summary>
    /// A TextMeshPro text on a UI object.
    /// </summary>
    public class TextMeshProUGUI : TMP_Text
    {
    }
}
