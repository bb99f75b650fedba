using System;
using System.Collections.Generic;
using UnityEngine;

public class LanguageManager : MonoBehaviour {

    public static LanguageManager Instance;

    Dictionary<string, string> m_Texts = new Dictionary<string, string>();

    void Awake()
    {
        Instance = this;
    }

    // Loads the saved language's column of Language.txt: a row an id, then a column for each language.
    public void GetLanguageInfo()
    {
        foreach (string line in Resources.Load<TextAsset>("Language").text.Split('\n', StringSplitOptions.RemoveEmptyEntries))
        {
            string[] cells = line.TrimEnd('\r').Split('\t');
            m_Texts[cells[0]] = cells[GameDataManager.Language];
        }
    }

    public string GetText(string id)
    {
        return m_Texts[id];
    }
}
