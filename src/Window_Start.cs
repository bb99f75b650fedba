/*
 * The start screen: Init sets its text, the start button closes the window and enters the first
 * level, and the delete-save button hands this window to Window_CW.
 */
using UnityEngine;
using UnityEngine.UI;

public class Window_Start : WindowBase {

    public Text m_StartText;

    public override void Init(WindowName Name)
    {
        base.Init(Name);
        RefreshLanguage();
    }

    public void RefreshLanguage()
    {
        m_StartText.SetText(TextID.StartText);
    }

    public void DeleteSave()
    {
        // This also resets Language to its default, so the texts are reloaded and the start text
        // is set again.
        PlayerPrefs.DeleteAll();
        LanguageManager.Instance.GetLanguageInfo();
        RefreshLanguage();
    }

    public void Btn_Start()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        Close();
        MissionManager.Instance.EnterMission(MissionName.Mission1);
    }

    public void Btn_DeleteSave()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW).ShowDeleteSave(this);
    }
}
