/*
 * Settings screen for language and sound, with links to the store, sharing, more games and home.
 * Language cycles through seven values and refreshes this window, the start window and the level
 * overlay; a cached language number skips the refresh when nothing has changed. The sound switch
 * is one reusable tween, played forward for off and backward for on, and clicks are blocked until
 * it reaches an end.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Window_Setting : WindowBase {

    public Image m_SoundTrigger;

    public Text m_TitleText;
    public Text m_LanguageTitleText;
    public Text m_LanguageText;
    public Text m_SoundTitleText;
    public Text m_SoundText;

    public RectTransform m_MaskTrans;
    public RectTransform m_LanguageBgTrans;
    public RectTransform m_SoundBtnTrans;

    public GameObject m_HorizontalGo;
    public GameObject m_MoreGameGo;

    Tweener m_SoundTweener;

    int m_NowLanguage;

    public override void Init(WindowName Name)
    {
        base.Init(Name);
        m_MaskTrans.sizeDelta = UIRoot.Instance.m_FullScreenSize;

        // Slides the knob to x 23 over 0.25s and is kept alive and paused so it can play in both
        // directions. Reaching either end re-enables the trigger that Btn_SoundClick disables.
        m_SoundTweener = m_SoundBtnTrans.DOAnchorPosX(23, 0.25f).SetAutoKill(false)
            .OnComplete(delegate {m_SoundTrigger.raycastTarget = true; })
            .OnRewind(delegate {m_SoundTrigger.raycastTarget = true; }).Pause();
        if (GameDataManager.IsOpenSound)
        {
            m_SoundText.text = "ON";
        }
        else
        {
            m_SoundText.text = "OFF";
            // Sound starts off, so the knob jumps straight to the off position.
            m_SoundTweener.Complete();
        }
    }

    public override void Open()
    {
        base.Open();
        RefreshLanguage();
        if (GameDataManager.ServerBackInfo && GameDataManager.IsShowAd)
        {
            // Shown only when both flags hold; nothing here hides it again.
            m_MoreGameGo.SetActive(true);
        }
    }

    public void RefreshLanguage()
    {
        // m_NowLanguage starts at 0, so the first Open always refreshes as long as the stored
        // language is not 0.
        if (m_NowLanguage == GameDataManager.Language)
        {
            return;
        }
        m_TitleText.SetText(TextID.SettingTitle);
        m_LanguageTitleText.SetText(TextID.LanguageTitle);
        m_SoundTitleText.SetText(TextID.SoundTitle);

        m_LanguageText.SetText(TextID.Language);
        // The background is made 50 units wider than the language name's preferred width.
        m_LanguageBgTrans.sizeDelta = new Vector2(m_LanguageText.preferredWidth + 50, m_LanguageBgTrans.sizeDelta.y);

        m_NowLanguage = GameDataManager.Language;
        WindowManager.Instance.GetWindow<Window_Start>(WindowName.Window_Start).RefreshLanguage();
        Window_Common window = WindowManager.Instance.GetWindow<Window_Common>(WindowName.Window_Common);
        if (window!=null)
        {
            window.RefreshLanguageText();
        }
    }

    public void Btn_LanguageClick()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        // Cycles through 1 to 7: 3 becomes 4, and 7 wraps to 1.
        GameDataManager.Language = GameDataManager.Language % 7 + 1;
        LanguageManager.Instance.GetLanguageInfo();
        RefreshLanguage();
    }

    public void Btn_SoundClick()
    {
        // Blocks further clicks until the tween reaches an end.
        m_SoundTrigger.raycastTarget = false;
        if (GameDataManager.IsOpenSound)
        {
            GameDataManager.IsOpenSound = false;
            m_SoundTweener.PlayForward();
            SoundManager.Instance.PauseBGM();
            m_SoundText.text = "OFF";
        }
        else
        {
            GameDataManager.IsOpenSound = true;
            m_SoundTweener.PlayBackwards();
            SoundManager.Instance.PlayBGM();
            m_SoundText.text = "ON";
        }
        SoundManager.Instance.PlayEffect(SoundName.button);
    }

    public void Btn_Like()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        WindowManager.Instance.OpenWindow<Window_Share>(WindowName.Window_Share);
    }

    public void Btn_MoreGame()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        Application.OpenURL(AppConst.MoreGameUrl);
    }

    public void Btn_Store()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        WindowManager.Instance.OpenWindow<Window_Store>(WindowName.Window_Store);
    }

    public void Btn_Home()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        GameManager.Instance.BackToStart();
        Close();
    }
}
