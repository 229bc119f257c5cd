// Stand-in for NGUI (headless): Localization. The game fills the dictionary (key -> one value per
// language); the table's "KEY" row, when present, names the languages in column order.
using System.Collections.Generic;

public static class Localization
{
    public static Dictionary<string, string[]> dictionary { get; set; } = new Dictionary<string, string[]>();

    private static string m_szLanguage;

    public static string language
    {
        get
        {
            string[] arrNames;
            if (m_szLanguage == null && dictionary.TryGetValue("KEY", out arrNames) && arrNames.Length > 0)
            {
                return arrNames[0];
            }
            return m_szLanguage;
        }
        set
        {
            m_szLanguage = value;
        }
    }

    /// <summary>
    /// The current language's value of the key, or the key itself when there is none.
    /// </summary>
    public static string Get(string key)
    {
        string[] arrValues;
        if (key == null || !dictionary.TryGetValue(key, out arrValues))
        {
            return key;
        }
        string[] arrNames;
        int index = dictionary.TryGetValue("KEY", out arrNames) ? System.Array.IndexOf(arrNames, language) : 0;
        index = index < 0 ? 0 : index;
        return index < arrValues.Length && arrValues[index] != null ? arrValues[index] : key;
    }
}
