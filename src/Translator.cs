/*
 * Loads the tab-separated table Lang/translation into a static key-to-text dictionary for one
 * language, which Trans then reads. Column 1 holds Russian text and column 2 English. A cell left
 * empty maps the key to itself.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Переводчик: таблица Lang/translation (ключ, RU, ENG через табуляцию; пустая колонка - сам ключ)
/// </summary>
public class Translator : MonoBehaviour
{
    private static Dictionary<string, string> table;
    private static bool started;

    public static bool Started
    {
        get { return started; }
    }

    public void Init(Languages language)
    {
        // In MULTI mode a Russian system language selects RU and any other language selects ENG.
        if (language == Languages.MULTI)
            language = Application.systemLanguage == SystemLanguage.Russian ? Languages.RU : Languages.ENG;
        int column = language == Languages.RU ? 1 : 2;

        table = new Dictionary<string, string>();
        TextAsset f = Resources.Load<TextAsset>("Lang/translation");
        foreach (string line in f.text.Split('\n'))
        {
            string[] cells = line.TrimEnd('\r').Split('\t');
            // Rows with too few cells or an empty key are skipped. A repeated key keeps the last
            // row, because the indexer overwrites.
            if (cells.Length > column && cells[0] != string.Empty)
                table[cells[0]] = cells[column] == string.Empty ? cells[0] : cells[column];
        }
        started = true;
    }

    //Текст ключа на выбранном языке, или сам ключ
    public static string Trans(string key)
    {
        string value;
        if (table != null && key != null && table.TryGetValue(key, out value))
            return value;
        // Before Init, or for an unknown key, the key itself comes back; a null key returns null.
        return key;
    }
}
