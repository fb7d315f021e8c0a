/*
 * Removes every character for which char.IsControl is true and keeps all others, accents included;
 * it also holds German umlaut and ß transliteration pairs.
 */
using System;
using System.Collections.Generic;
using System.Text;

public static class StringNormalizer
    {
    /// <summary>
    /// Diese Methode entfernt Steuerzeichen aus einem String.
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public static string StripDiacritics(string value)
        {
        StringBuilder sb = new StringBuilder();
        // A null value throws when enumerated; an empty string returns an empty string.
        foreach (char c in value)
            {
            // Check for control characters
            if (!char.IsControl(c))
                sb.Append(c);
            }
        return sb.ToString();
        }

    /// <summary>
    /// Lazy iterator: pairs such as ü to ue are produced one at a time as the caller enumerates.
    /// </summary>
    private static IEnumerable<KeyValuePair<string, string>> GetGermanCharacters()
        {
        yield return new KeyValuePair<string, string>("Ä", "Ae");
        yield return new KeyValuePair<string, string>("ä", "ae");
        yield return new KeyValuePair<string, string>("Ö", "Oe");
        yield return new KeyValuePair<string, string>("ö", "oe");
        yield return new KeyValuePair<string, string>("Ü", "Ue");
        yield return new KeyValuePair<string, string>("ü", "ue");
        yield return new KeyValuePair<string, string>("ß", "ss");
        }
    }
