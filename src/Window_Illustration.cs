/*
 * Plays a one-time illustrated story: images are revealed one by one, and each has a list of
 * subtitle text keys that are typed out letter by letter while clicks finish or advance the text.
 * m_NowIndex selects the image and m_NowWordIndex selects the next subtitle on it. SetContentText
 * advances both, and Btn_ContentClick filters clicks through m_IsTypeWord and m_isChatOver. Close
 * records m_OpreationName, so a later Open closes at once instead of replaying the story.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Window_Illustration : MissionPanelBase {

    public IllustrationImage[] m_IllustrationImage;
    public Text m_subtitleText;

    protected System.Action m_completeAction;

    /// <summary>
    /// Seconds per character.
    /// </summary>
    protected float m_PerWordSpeed = 0.05f;

    /// <summary>
    /// True while a subtitle is being typed.
    /// </summary>
    protected bool m_IsTypeWord;

    /// <summary>
    /// Set when typing finishes; a click advances the story only while this is true.
    /// </summary>
    protected bool m_isChatOver;

    protected int m_NowIndex;

    protected int m_NowWordIndex;

    public Image m_moveImage;

    public RectTransform [] m_topImage;

    public SoundName m_soundName;

    public Image m_shadeImage;

    public bool isShade;

    /// <summary>
    /// Empty override: the base Init is not called.
    /// </summary>
    public override void Init()
    {
    }

    public override void Open()
    {
        base.Open();
        if (!string.IsNullOrEmpty(m_beginTextId))
        {
            UIRoot.Instance.ShowTop(m_beginTextId);
        }
        if (GameDataManager.GetOperationData(m_OpreationName))
        {
            // For an already-seen story, shading is turned off so the window closes at once
            // without the fade.
            isShade = false;
            Close();
        }
        else
        {
            UIRoot.Instance.m_fingerHint.stopShowFinger();
            UIRoot.Instance.ShowHideBagForCommon(false);
            if(m_soundName>0)
            {
                SoundManager.Instance.PlayBGM(m_soundName);
            }
            SetContentText();
            // Moves each top image to the end of its parent's children so it draws above the
            // illustrations.
            for(int i=0;i<m_topImage.Length;i++)
            {
                m_topImage[i].SetAsLastSibling();
            }
        }
        AdManager.Instance.HideBannerAd();
        UIRoot.Instance.m_fingerHint.stopShowFinger();
    }

    public virtual void SetContentText()
    {
        if (m_NowIndex < m_IllustrationImage.Length)
        {
            m_IllustrationImage[m_NowIndex].m_image.Show();
            string t_SubtitleID = getSubtitleText();
            if (t_SubtitleID != null && t_SubtitleID.Length > 0)
            {
                m_moveImage.Show();
                string t_Content = LanguageManager.Instance.GetText(t_SubtitleID);
                m_subtitleText.text = string.Empty;
                // Typing time scales with length: 40 characters at 0.05s each take 2 seconds.
                m_subtitleText.DOText(t_Content, m_PerWordSpeed * t_Content.Length).OnComplete(
                        delegate() 
                        {
                            m_isChatOver = true;
                            m_IsTypeWord = false;
                        }
                    );
                m_IsTypeWord = true;
                // Moves past the subtitle just started, so the next call shows the following one.
                m_NowWordIndex++;
            }
            else
            {
                // With no subtitle left on this image, this moves to the next image, clears the
                // text box and calls again after one second. Images without subtitles therefore
                // pass on their own, and the call past the last image closes the window.
                m_NowIndex++;
                m_NowWordIndex = 0;
                m_subtitleText.text = string.Empty;
                m_moveImage.Hide();
                Sequence tempSeq = DOTween.Sequence();
                tempSeq.AppendInterval(1f);
                tempSeq.AppendCallback(()=> {
                    SetContentText();
                });
            }
        }
        else
        {
            Close();
        }
    }

	public virtual void Btn_ContentClick()
    {
        if (m_IsTypeWord == true)
        {
            // Completing the tween fires its OnComplete, so this click only finishes the line and
            // the next click advances.
            m_subtitleText.DOComplete();

            return;
        }

        if (m_isChatOver == false)
        {
            // Ignores clicks while nothing is being typed or waiting, such as during the
            // one-second gap between images.
            return;
        }

        m_isChatOver = false;

        // On the last image a click shows the next subtitle while one is left, and closes the
        // window once none is left.
        if (m_NowIndex >= m_IllustrationImage.Length - 1)
        {
            string t_SubtitleID = getSubtitleText();
            if (t_SubtitleID != null && t_SubtitleID.Length > 0)
            {
                SetContentText();
            }
            else
            {
                Close();
            }
        }
        else
        {
            SetContentText();
        }
    }

    public void SetCompleteAction(System.Action action)
    {
        m_completeAction = action;
    }

    public virtual string getSubtitleText()
    {
        if (m_NowIndex < m_IllustrationImage.Length)
        {
            if (m_NowWordIndex < m_IllustrationImage[m_NowIndex].m_subtitleId.Length)
            {
                return m_IllustrationImage[m_NowIndex].m_subtitleId[m_NowWordIndex];
            }
        }
        return null;
    }

    public override void Close()
    {
        // Saves first, so the story counts as seen even when the close comes from skipping.
        GameDataManager.SaveOperationData(m_OpreationName);
        Sequence tempSeq = DOTween.Sequence();
        if (isShade)
        {
            // With shading on, the screen fades to opaque over one second before the rest of the
            // close runs.
            tempSeq.Append(m_shadeImage.DOFade(1, 1f));
        }
        tempSeq.AppendCallback(()=> {
            UIRoot.Instance.m_fingerHint.setShowFinger();
            UIRoot.Instance.ShowHideBagForCommon(true);
            if (m_completeAction != null)
            {
                // The completion action runs before base.Close.
                m_completeAction();
            }
            base.Close();
        });
    }

    public virtual void SkipWindows()
    {
        WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW).ShowSkipIllustration(delegate
        {
            // Yes closes through this class's Close, so skipping also records the story as seen.
            this.Close();
        });
    }

}
