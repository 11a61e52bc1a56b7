using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Text by key, from the string table shipped under Resources (StringTable.csv: one "key,text" a line).
/// </summary>
public static class StringManager
{
    private static Dictionary<string, string> strings;

    /// <summary>
    /// The text for key; a key the table lacks is returned as it is.
    /// </summary>
    public static string GetString(string key)
    {
        if (strings == null)
        {
            strings = new Dictionary<string, string>();
            TextAsset table = Resources.Load<TextAsset>("StringTable");
            if (table != null)
            {
                foreach (string line in table.text.Split('\n'))
                {
                    string[] cells = line.TrimEnd('\r').Split(new[] { ',' }, 2);
                    if (cells.Length == 2)
                        strings[cells[0]] = cells[1];
                }
            }
        }

        string text;
        return key != null && strings.TryGetValue(key, out text) ? text : key;
    }
}
