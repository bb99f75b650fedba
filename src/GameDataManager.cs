/*
 * Reads and writes the saved values as PlayerPrefs integers, with bools stored as 1 or 0, so every
 * get reads the store afresh. Setting Gold also refreshes the common window's gold total if that
 * window exists.
 */
using UnityEngine;

// The save, kept in PlayerPrefs.
public static class GameDataManager {

    // Set by the server's answer; no server here.
    public static bool ServerBackInfo;
    public static bool IsShowAd;

    public static int Gold
    {
        get { return PlayerPrefs.GetInt("Gold"); }
        set
        {
            PlayerPrefs.SetInt("Gold", value);
            // GetWindow gives null until Window_Common has first been opened.
            Window_Common window = WindowManager.Instance.GetWindow<Window_Common>(WindowName.Window_Common);
            if (window != null)
            {
                window.RefreshTotalGold();
            }
        }
    }

    public static int AdCount { get { return PlayerPrefs.GetInt("AdCount"); } set { PlayerPrefs.SetInt("AdCount", value); } }
    public static bool IsAppraise { get { return PlayerPrefs.GetInt("IsAppraise") == 1; } set { PlayerPrefs.SetInt("IsAppraise", value ? 1 : 0); } }
    /// <summary>
    /// When never saved, sound reads as on and Language as 1, which picks the first text column
    /// after the id in Language.txt.
    /// </summary>
    public static bool IsOpenSound { get { return PlayerPrefs.GetInt("IsOpenSound", 1) == 1; } set { PlayerPrefs.SetInt("IsOpenSound", value ? 1 : 0); } }
    public static int Language { get { return PlayerPrefs.GetInt("Language", 1); } set { PlayerPrefs.SetInt("Language", value); } }

    public static bool GetOperationData(string Name)
    {
        return PlayerPrefs.GetInt(Name) == 1;
    }

    public static void SaveOperationData(string Name)
    {
        PlayerPrefs.SetInt(Name, 1);
    }
}
