/*
 * Resolves localization terms to display text through I2's LocalizationManager and writes it to a
 * UILabel, with overloads that fill placeholders from arguments via string.Format.
 */
using I2.Loc;

public static class GUIUtils
{
    public static void SetTerm(this UILabel label, string term)
    {
        label.text = GetTermTranslation(term);
    }

    public static void SetTerm(this UILabel label, string term, params object[] args)
    {
        label.text = GetTermTranslation(term, args);
    }

    /// <summary>
    /// Lookup runs in three steps: the exact term, then the term with every "_AND" removed, then
    /// the term with every "_WP" removed. A hit whose text is empty gives "#Empty: " plus the
    /// original term, and a total miss returns the term itself.
    /// </summary>
    public static string GetTermTranslation(string term)
    {
        string text;
        if (LocalizationManager.TryGetTermTranslation(term, out text))
        {
            if (string.IsNullOrEmpty(text)) return "#Empty: " + term;
            return text;
        }

        if (LocalizationManager.TryGetTermTranslation(term.Replace("_AND", ""), out text))
        {
            if (string.IsNullOrEmpty(text)) return "#Empty: " + term;
            return text;
        }

        // For example, "Start_WP" reaches "Start" here only if neither "Start_WP" nor its
        // "_AND"-stripped form exists.
        if (LocalizationManager.TryGetTermTranslation(term.Replace("_WP", ""), out text))
        {
            if (string.IsNullOrEmpty(text)) return "#Empty: " + term;
            return text;
        }

        return term;
    }

    public static string GetTermTranslation(string term, params object[] args)
    {
        try
        {
            // A format error, such as {1} with one argument, is logged and yields the unformatted
            // translation with " [ERR]" appended.
            return string.Format(GetTermTranslation(term), args);
        }
        catch (System.Exception)
        {
            UnityEngine.Debug.LogError("Bad term format: " + term);
            return GetTermTranslation(term) + " [ERR]";
        }
    }

}
