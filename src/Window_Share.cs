/*
 * Share and support screen whose buttons each play the click sound and open a fixed link. Init
 * sets the localized captions and hides m_taptapImage when UIRoot reports m_isGoodGame.
 */
using UnityEngine;
using UnityEngine.UI;

public class Window_Share : WindowBase {

    public Text m_relationText;
    public Text m_supportText;
    public Image m_taptapImage;

    public override void Init(WindowName Name)
    {
        base.Init(Name);
        m_supportText.SetText(TextID.BtnsSupportText);
        m_relationText.SetText(TextID.BtnRelationText);
        if(UIRoot.Instance.m_isGoodGame)
        {
            m_taptapImage.SetActive(false);
        }
    }

    public void Btn_Taptap()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        Application.OpenURL(AppConst.TaptapUrl);
    }

    public void Btn_Weibo()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        Application.OpenURL(AppConst.weiboUrl);
    }

    public void Btn_Comment()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        Application.OpenURL(AppConst.LikeUrl);
    }
}
