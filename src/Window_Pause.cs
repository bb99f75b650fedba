/*
 * Pause screen with a full-screen background. It shows a clue ad on opening, and on closing hides
 * that ad together with the banner and the finger hint.
 */
using UnityEngine;
using DG.Tweening;

public class Window_Pause : WindowBase {

    public RectTransform m_BgTrans;

    public override void Init(WindowName Name)
    {
        base.Init(Name);
        m_BgTrans.sizeDelta = UIRoot.Instance.m_FullScreenSize;
    }

    public override void Open()
    {
        base.Open();
        AdManager.Instance.ShowClueAd(false);
        AdManager.Instance.HideBannerAd();
        
    }

    public override void Close()
    {
        base.Close();
        AdManager.Instance.HideClueAd();
        AdManager.Instance.HideBannerAd();
        UIRoot.Instance.m_fingerHint.stopShowFinger();
    }

}
