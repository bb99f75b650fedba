/*
 * Boots the game from one GameObject: Awake adds every manager there, so each one sets its
 * Instance, and then loads the UI root. Start loads the texts before it opens the start window,
 * because that window's Init reads them. BackToStart needs a level to have been entered and
 * Window_Common to exist, since it uses both.
 */
using UnityEngine;

// The start: makes the managers and the UI root, then shows the start screen with its music.
public class GameManager : MonoBehaviour {

    public static GameManager Instance;

    void Awake()
    {
        Instance = this;
        gameObject.AddComponent<WindowManager>();
        gameObject.AddComponent<LanguageManager>();
        gameObject.AddComponent<SoundManager>();
        gameObject.AddComponent<AdManager>();
        gameObject.AddComponent<DelayCallAction>();
        gameObject.AddComponent<MissionManager>();
        Object.Instantiate(Resources.Load<GameObject>("UIRoot"));
    }

    void Start()
    {
        LanguageManager.Instance.GetLanguageInfo();
        WindowManager.Instance.OpenWindow<Window_Start>(WindowName.Window_Start);
        SoundManager.Instance.PlayBGM(SoundName.bgm);
    }

    public void BackToStart()
    {
        MissionManager.Instance.ClosePanel();
        MissionManager.Instance.ClosePop();
        MissionManager.Instance.m_MissionNow.gameObject.SetActive(false);
        WindowManager.Instance.GetWindow<Window_Common>(WindowName.Window_Common).Close();
        WindowManager.Instance.OpenWindow<Window_Start>(WindowName.Window_Start);
    }
}
