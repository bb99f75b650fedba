/*
 * Modal message dialog that switches between a single-button layout and a yes/no layout, and
 * stores what each button should run. Every Show method first fills in the title and body text. It
 * then calls OpenCWOk or OpenCWYesNo, which clear both callbacks, and only after that assigns new
 * callbacks, so any new Show method must keep that order. Btn_CWYes and Btn_CWCancel close the
 * dialog and then run the stored callback. Several flows change GameDataManager.Gold and copy the
 * new total into the store window's gold label.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.Advertisements;
using System.Collections.Generic;
using DG.Tweening;

public class Window_CW : WindowBase {

    public Text m_CWTitleText;
    public Text m_CWContent;
    public Text m_CWOKText;
    public Text m_CWYesText;
    public Text m_CWNoText;

    public GameObject m_CWYNGo;
    public GameObject m_CWOkGo;
    public RectTransform m_MaskTrans;

    /// <summary>
    /// Run by Btn_CWYes. It is reset to null whenever a layout is opened, so a dialog does not
    /// carry over the previous caller's action.
    /// </summary>
    System.Action m_YesCallback;

    System.Action m_CancelCallback;

    public override void Init(WindowName Name)
    {
        base.Init(Name);
        // Stretches the backing mask to the full screen size so the dialog covers everything
        // behind it.
        m_MaskTrans.sizeDelta = UIRoot.Instance.m_FullScreenSize;
    }

    public void Btn_CWYes()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        // The dialog closes before the callback runs, so windows the callback opens, such as the
        // gold-shortage prompt in ShowSkipConfirm, are opened after this close.
        Close();
        if (m_YesCallback != null)
        {
            m_YesCallback();
        }
    }

    public void Btn_CWCancel()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        // Same order as Btn_CWYes: close first, then run the cancel callback if one was set.
        Close();
        if (m_CancelCallback != null)
        {
            m_CancelCallback();
        }
    }

    void OpenCWOk()
    {
        m_CWOKText.SetText(TextID.BtnYes);
        m_CWOkGo.SetActive(true);
        m_CWYNGo.SetActive(false);
        // Because this clears both callbacks, callers assign theirs after opening the layout;
        // callbacks assigned before this call would be wiped.
        m_YesCallback = m_CancelCallback = null;
    }

    void OpenCWYesNo()
    {
        m_CWYesText.SetText(TextID.BtnYes);
        m_CWNoText.SetText(TextID.BtnCancel);
        m_CWOkGo.SetActive(false);
        m_CWYNGo.SetActive(true);
        // Also wipes both callbacks, so callers set theirs afterwards.
        m_YesCallback = m_CancelCallback = null;
    }

    public void ShowConnectionFailed()
    {
        m_CWTitleText.SetText(TextID.ConnectionFailedTitle);
        m_CWContent.SetText(TextID.ConnectionFailedContent);
        UIRoot.Instance.CloseLoading();
        OpenCWOk();
    }

    public void ShowCongratulation(System.Action SelectFinishCallBack)
    {
        m_CWTitleText.SetText(TextID.CongratulationTitle);
        m_CWContent.SetText(TextID.CongratulationContent);
        OpenCWYesNo();
        // Yes runs the like-link action. Because the cancel chain is appended to it below, yes
        // then also runs BackToStart and SelectFinishCallBack, while cancel runs only those last
        // two.
        m_YesCallback = delegate
        {
            Application.OpenURL(AppConst.LikeUrl);
        };
        m_CancelCallback = delegate
        {
            GameManager.Instance.BackToStart();
        };
        // Combining with a null SelectFinishCallBack leaves the cancel chain unchanged.
        m_CancelCallback += SelectFinishCallBack;
        // Delegates are immutable, so this appends the cancel chain as it stands now; later
        // changes to m_CancelCallback do not reach m_YesCallback.
        m_YesCallback += m_CancelCallback;
    }

    public void ShowUseGoldConfirm(int ConsumeNum, System.Action YesCallback)
    {
        // The check is inclusive: with 20 gold, a cost of 20 opens the confirmation, while a cost
        // of 30 shows the shortage prompt instead.
        if (ConsumeNum > GameDataManager.Gold)
        {
            ShowGoldNotEnough();
        }
        else
        {
            m_CWTitleText.text = string.Empty;
            // The localized template's [consume] placeholder is replaced by the cost, for example
            // 30.
            m_CWContent.text = LanguageManager.Instance.GetText(((int)TextID.SpendG).ToString()).Replace("[consume]", ConsumeNum.ToString());
            OpenCWYesNo();
            m_YesCallback = YesCallback;
            // The caller's callback runs first and the cost is subtracted afterwards; if
            // YesCallback is null, only the subtraction remains.
            m_YesCallback += delegate
                {
                    GameDataManager.Gold -= ConsumeNum;
                };
        }
    }

    /// <summary>
    /// 余额不足界面
    /// </summary>
    public void ShowGoldNotEnough()
    {
        m_CWTitleText.text = string.Empty;
        m_CWContent.SetText(TextID.GoldNotEnough);
        OpenCWOk();
        // The OK button's callback closes an open Window_AlreadyBuyTip, if one is found, and then
        // opens the store.
        m_YesCallback = delegate {

            Window_AlreadyBuyTip Window_ABT = WindowManager.Instance.GetWindow<Window_AlreadyBuyTip>(WindowName.Window_AlreadyBuyTip);
            if (Window_ABT != null)
            {
                Window_ABT.Close();
            }
            WindowManager.Instance.OpenWindow<Window_Store>(WindowName.Window_Store);
        };
        // Set after OpenCWOk because that call writes the default label into this same text.
        m_CWOKText.SetText(TextID.BtnGetGold);
    }

    public void ShowRewardGold(int Num)
    {
        // Gold is credited as soon as the dialog is shown, not on a button press; the store
        // window's label is then updated to match.
        GameDataManager.Gold += Num;
        WindowManager.Instance.GetWindow<Window_Store>(WindowName.Window_Store).m_GoldCount.text = GameDataManager.Gold.ToString();
        m_CWTitleText.SetText(TextID.CongratulationTitle);
        m_CWContent.text = LanguageManager.Instance.GetText(((int)TextID.Reward36G).ToString()).Replace("[num]", Num.ToString());
        OpenCWOk();
    }

    public void ShowADConfirm(int Num)
    {
        m_CWTitleText.SetText(TextID.TrapedTitle);
        m_CWContent.text = LanguageManager.Instance.GetText(((int)TextID.Watch15AGet).ToString()).Replace("[num]",Num.ToString());
        OpenCWYesNo();
        m_YesCallback = delegate
        {
            // The reward is granted only when the ad reports it finished. Gold then rises by Num
            // and AdCount goes up by one, followed by the store label update, a floating message
            // and analytics events.
            AdManager.Instance.ShowRewardAd(delegate (bool isFinished) {
                if (isFinished)
                {
                    GameDataManager.Gold += Num;
                    GameDataManager.AdCount++;
                    Debug.Log("=========admob gg2================");
                    WindowManager.Instance.GetWindow<Window_Store>(WindowName.Window_Store).m_GoldCount.text = GameDataManager.Gold.ToString();
                    Debug.Log("=========admob gg3================");
                    UIRoot.Instance.ShowFloatingText(LanguageManager.Instance.GetText(((int)TextID.Reward36G).ToString()).Replace("[num]", Num.ToString()),true);
                    //TD
                    TDGAVirtualCurrency.OnReward(1d,"看广告获得金币");

                    Dictionary<string, object> dic = new Dictionary<string, object>();
                    dic.Add("Get", "激励广告送金币");
                    TalkingDataGA.OnEvent("激励广告送金币", dic);
                }
            });
        };
    }

    public void ShowAppraiseConfirm(int Num)
    {
        m_CWTitleText.text = string.Empty;
        m_CWContent.text = LanguageManager.Instance.GetText(((int)TextID.AppraiseSendGold).ToString()).Replace("[num]", Num.ToString());
        OpenCWYesNo();
        // Disables the appraise button right away, records analytics and opens the like link. The
        // store window is looked up once here and captured for the delayed step.
        m_YesCallback = delegate
        {
            Window_Store window = WindowManager.Instance.GetWindow<Window_Store>(WindowName.Window_Store);
            window.m_BtnAprise.enabled = false;
            //td
            TDGAVirtualCurrency.OnReward(2d, "评价获得金币");
            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic.Add("Get", "评价送金币");
            TalkingDataGA.OnEvent("评价送金币",dic);

            Application.OpenURL(AppConst.LikeUrl);
            // After a delay of 3, this credits Num gold, sets IsAppraise and hides the button, so
            // IsAppraise stays false until this step runs.
            DelayCallAction.Instance.DelayStart(3,delegate {
                GameDataManager.Gold += Num;
                GameDataManager.IsAppraise = true;
                window.m_GoldCount.text = GameDataManager.Gold.ToString();
                window.m_BtnAprise.gameObject.SetActive(false);
                UIRoot.Instance.ShowFloatingText(LanguageManager.Instance.GetText(((int)TextID.Reward36G).ToString()).Replace("[num]", Num.ToString()),true);
            });
        };
    }

    public void ShowAdEnough()
    {
        m_CWTitleText.text = string.Empty;
        m_CWContent.SetText(TextID.AdEnough);
        OpenCWOk();
    }

    public void ShowAdNotReady()
    {
        m_CWTitleText.text = string.Empty;
        m_CWContent.SetText(TextID.AdNotReady);
        OpenCWOk();
    }

    public void ShowDeleteSave(Window_Start Window)
    {
        m_CWContent.SetText(TextID.DeleteSaveContent);
        m_CWTitleText.text = string.Empty;
        OpenCWYesNo();
        // The start window passed in is captured, and the save is deleted through that instance
        // when yes is pressed.
        m_YesCallback = delegate {
            Window.DeleteSave();
        };
    }

    public void ShowSkipConfirm(int ConsumeNum, System.Action YesCallback)
    {
        m_CWTitleText.text = string.Empty;
        m_CWContent.text = LanguageManager.Instance.GetText(((int)TextID.SpendSkip).ToString()).Replace("[consume]", ConsumeNum.ToString());
        OpenCWYesNo();
        // Overrides the yes label that OpenCWYesNo has just set.
        m_CWYesText.SetText(TextID.BtnSkip);
        m_YesCallback = delegate {
            // Gold is checked when yes is pressed, not when the dialog is shown. Equal gold
            // passes, and the caller's callback runs before the cost is subtracted.
            if (GameDataManager.Gold < ConsumeNum)
            {
                WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW).ShowGoldNotEnough();
                return;
            }
            YesCallback();
            GameDataManager.Gold -= ConsumeNum;
        };
    }

    public void ConfirmChooseBird(System.Action BirdCallBack)
    {
        m_CWTitleText.SetText(TextID.TipTitle);
        m_CWContent.SetText(TextID.BtnConfirmBird);
        OpenCWYesNo();
        // The caller's action is passed straight through, so a null BirdCallBack leaves yes with
        // nothing to run.
        m_YesCallback = BirdCallBack;
    }

    public void ShowSkipIllustration(System.Action SkipCallBack)
    {
        m_CWTitleText.SetText(TextID.TipTitle);
        m_CWContent.SetText(TextID.BtnBackToSkip);
        OpenCWYesNo();
        // Yes runs SkipCallBack; cancel has no action.
        m_YesCallback = SkipCallBack;
    }

}
