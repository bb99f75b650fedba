/*
 * Persistent in-level overlay that shows the level name, the gold total and optional skip and
 * reset buttons. It also plays a spinning click effect wherever the player taps empty space.
 * Callers enable skip or reset by passing a callback through ShowSkipBtn or ShowResetBtn. The
 * matching Hide method clears that callback, and the button handlers do nothing while it is null.
 * The level name is kept as a text key so it can be looked up again after a language change.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class Window_Common : WindowBase {

    public Image m_SkipImage;
    public Text m_MissionNameText;
    public Text m_SkipText;
    public RectTransform m_ClickEffectTrans;

    /// <summary>
    /// Built once in Init and replayed with Restart.
    /// </summary>
    Sequence m_ClickTweener;

    /// <summary>
    /// Text key from RefreshName, kept so RefreshLanguageText can look it up again in the new
    /// language.
    /// </summary>
    string m_MissionNameID;
    System.Action m_SkipCallBack;
    /// <summary>
    /// Gold cost charged by Btn_Skip.
    /// </summary>
    int m_SkipNum;

    public Image m_ResetImage;

    System.Action m_ResetCallBack;

    public Text m_GoldText;

    public override void Init(WindowName Name)
    {
        base.Init(Name);

        // The effect turns a full circle in 0.5s. From 0.1s it also shrinks to zero and fades out
        // over 0.4s, so all three end together at 0.5s. Auto-kill is off so the sequence survives
        // for Restart.
        m_ClickTweener = DOTween.Sequence()
            .Append(
                m_ClickEffectTrans.DORotate(new Vector3(0, 0, -360f), 0.5f,RotateMode.FastBeyond360)
                .SetEase(Ease.Linear)
            )
            .Insert(0.1f, m_ClickEffectTrans.DOScale(Vector3.zero, 0.4f))
            .Insert(
                0.1f,
                m_ClickEffectTrans.GetComponent<Image>().DOFade(0f, 0.4f)
            )
            .SetAutoKill(false);

        // Jumping to the end leaves the effect invisible at zero scale until the first tap.
        m_ClickTweener.Complete();

        HideSkipBtn();

        HideReset();

        // Gold is read only once here; call RefreshTotalGold again whenever gold changes.
        RefreshTotalGold();
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            ShowClickEffect();
        }
    }

    public void ShowClickEffect()
    {
        PointerEventData pointData = new PointerEventData(EventSystem.current);
        
        pointData.position = Input.mousePosition;

        List<RaycastResult> results = new List<RaycastResult>();

        UIRoot.Instance.m_GraphicRaycast.Raycast(pointData, results);

        // Any UI graphic under the pointer suppresses the effect, so it only shows on taps over
        // empty space.
        if (results.Count > 0)
        {
            return;
        }
        // The screen position is converted through the main camera, and the sequence then replays
        // from its start values.
        m_ClickEffectTrans.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        m_ClickTweener.Restart();
    }

    /// <summary>
    /// 设置关卡名称
    /// </summary>
    /// <param name="Mission"></param>

    public void RefreshName(MissionBase Mission)
    {
        // The mission's enum value is offset by 3000 to form the text key. For example, a value of
        // 5 becomes the name of MissionName 3005, or the string "3005" if no member has that
        // value.
        m_MissionNameID = ((MissionName)((int)Mission.m_MissionName + 3000)).ToString();
        m_MissionNameText.text = LanguageManager.Instance.GetText(m_MissionNameID);
    }

    public void RefreshLanguageText()
    {
        m_MissionNameText.text = LanguageManager.Instance.GetText(m_MissionNameID);
    }

    public void ShowSkipBtn(int SkipNum, System.Action SkipCallBack)
    {
        m_SkipImage.gameObject.SetActive(true);
        m_SkipText.gameObject.SetActive(true);
        m_SkipCallBack = SkipCallBack;
        m_SkipNum = SkipNum;
        m_SkipText.text = SkipNum.ToString();
    }

    public void HideSkipBtn()
    {
        m_SkipImage.gameObject.SetActive(false);
        m_SkipText.gameObject.SetActive(false);
        // With the callback cleared, Btn_Skip ignores presses even if BtnSkipResetActive shows the
        // image again.
        m_SkipCallBack = null;
    }

    public void ShowResetBtn(System.Action resetCallBack)
    {
        m_ResetImage.gameObject.SetActive(true);
        m_ResetCallBack = resetCallBack;
    }

    public void HideReset()
    {
        m_ResetImage.gameObject.SetActive(false);
        m_ResetCallBack = null;
    }
    public void Btn_Help()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        WindowManager.Instance.OpenWindow<Window_AlreadyBuyTip>(WindowName.Window_AlreadyBuyTip);
    }

    public void Btn_Skip()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        if (m_SkipCallBack != null)
        {
            // Inclusive check: with 10 gold, a cost of 10 proceeds. The callback runs before the
            // cost is subtracted, and then an analytics purchase is logged with the current
            // mission's name, quantity 1 and the cost.
            if (GameDataManager.Gold < m_SkipNum)
            {
                WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW).ShowGoldNotEnough();
                return;
            }
            m_SkipCallBack();
            GameDataManager.Gold -= m_SkipNum;
            //TalkingData
            TDGAItem.OnPurchase("跳过关卡ID" + MissionManager.Instance.m_MissionNow.m_MissionName.ToString(), 1, m_SkipNum);
        }
    }

    public void Btn_Reset()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        if (m_ResetCallBack!=null)
        {
            m_ResetCallBack();
        }
    }

    public void BtnSkipResetActive(bool isActive)
    {
        // Toggles only the two images; the callbacks and the skip count text stay as they are.
        m_SkipImage.gameObject.SetActive(isActive);
        m_ResetImage.gameObject.SetActive(isActive);
    }

    public void Btn_BackToStart()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        // Opens settings with its horizontal group turned on.
        WindowManager.Instance.OpenWindow<Window_Setting>(WindowName.Window_Setting).m_HorizontalGo.SetActive(true);
    }

    public void Btn_PanelClose()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        MissionManager.Instance.ClosePanel();
    }

    public void Btn_PopClose()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        MissionManager.Instance.ClosePop();
    }

    public void Btn_GoStore()
    {
        SoundManager.Instance.PlayEffect(SoundName.button);
        WindowManager.Instance.OpenWindow<Window_Store>(WindowName.Window_Store);
    }

    public void RefreshTotalGold()
    {
        m_GoldText.text = GameDataManager.Gold.ToString();
    }

}
