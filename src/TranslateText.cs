using System.Collections.Generic;
using Common.Managers;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the translation of translationKey (or defaultText) in the Text on this object, passed
/// through the visitors in the order they were added.
/// </summary>
public class TranslateText : MonoBehaviour
{
    public delegate string OnVisitText(string text);

    public string translationKey;
    public string defaultText;

    private readonly List<OnVisitText> _visitors = new List<OnVisitText>();

    /// <summary>
    /// A component with neither key nor default leaves the text as the scene set it.
    /// </summary>
    protected virtual void OnEnable()
    {
        if (!string.IsNullOrEmpty(translationKey) || !string.IsNullOrEmpty(defaultText))
        {
            ForceRefresh();
        }
    }

    public void AddVisitor(OnVisitText visitor)
    {
        _visitors.Add(visitor);
    }

    public void ClearVisitors()
    {
        _visitors.Clear();
    }

    /// <summary>
    /// Writes the text now; without a TranslationsManager the default is used.
    /// </summary>
    public void ForceRefresh()
    {
        TranslationsManager translationsManager = Manager.Get<TranslationsManager>();
        string text = translationsManager != null
            ? translationsManager.GetText(translationKey, defaultText)
            : defaultText;

        foreach (OnVisitText visitor in _visitors)
        {
            text = visitor(text);
        }

        SetText(text ?? string.Empty);
    }

    protected virtual void SetText(string text)
    {
        Text target = GetComponent<Text>();
        if (target != null)
        {
            target.text = text;
        }
    }
}
