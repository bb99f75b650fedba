/*
 * Holds the screen-wide UI parts filled from the UIRoot prefab and exposes them through Instance,
 * which Awake sets. These parts are the loading screen, the floating and top texts, the bag and
 * the hint finger.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIRoot : MonoBehaviour {

    public static UIRoot Instance;

    public GraphicRaycaster m_GraphicRaycast;
    public Vector2 m_FullScreenSize;
    public FingerHint m_fingerHint;
    public bool m_isGoodGame;
    public GameObject m_LoadingGo;
    public Text m_FloatingText;
    public Text m_TopText;
    public GameObject m_BagGo;

    void Awake()
    {
        Instance = this;
        // Taken once, so later size changes are not seen.
        m_FullScreenSize = new Vector2(Screen.width, Screen.height);
    }

    public void CloseLoading()
    {
        m_LoadingGo.SetActive(false);
    }

    public void ShowFloatingText(string Content, bool isShow)
    {
        m_FloatingText.text = Content;
        m_FloatingText.SetActive(isShow);
    }

    public void ShowTop(string TextId)
    {
        // GetText throws if the id is not among the loaded texts.
        m_TopText.text = LanguageManager.Instance.GetText(TextId);
        m_TopText.Show();
    }

    public void ShowHideBagForCommon(bool isShow)
    {
        m_BagGo.SetActive(isShow);
    }
}
