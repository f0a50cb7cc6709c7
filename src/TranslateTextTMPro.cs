using TMPro;

/// <summary>
/// TranslateText for the TextMeshPro text on this object.
/// </summary>
public class TranslateTextTMPro : TranslateText
{
    protected override void SetText(string text)
    {
        TMP_Text target = GetComponent<TMP_Text>();
        if (target != null)
        {
            target.text = text;
        }
    }
}
