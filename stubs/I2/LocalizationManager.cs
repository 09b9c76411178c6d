// Stand-in for I2 Localization: the project's terms are read from Resources/I2Terms.csv,
// one "term,text" a line (the text may hold commas), plain text keeping the {0} slots the code formats.
using System.Collections.Generic;
using UnityEngine;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        static Dictionary<string, string> terms;
        static string termsFrom;

        public static bool TryGetTermTranslation(string Term, out string Translation)
        {
            if (termsFrom != Engine.ResourcesPath)
            {
                termsFrom = Engine.ResourcesPath;
                terms = new Dictionary<string, string>();
                TextAsset data = Resources.Load<TextAsset>("I2Terms");
                foreach (string line in (data == null ? "" : data.text).Split('\n'))
                {
                    int comma = line.IndexOf(',');
                    if (comma > 0) terms[line.Substring(0, comma).Trim()] = line.Substring(comma + 1).TrimEnd('\r');
                }
            }
            return terms.TryGetValue(Term, out Translation);
        }
    }
}
