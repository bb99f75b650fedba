/*
 * Tracks the current level plus one panel and one pop, each loaded from Resources by name and
 * reached again only through these fields. EnterMission makes a fresh level object and has the
 * common window show its name. Each Open call stores just the newest panel or pop, and each Close
 * call closes it if it is still shown and then forgets it.
 */
using UnityEngine;

public class MissionManager : MonoBehaviour {

    public static MissionManager Instance;

    public MissionBase m_MissionNow;

    MissionPanelBase m_Panel;
    MissionPanelBase m_Pop;

    void Awake()
    {
        Instance = this;
    }

    public void EnterMission(MissionName Name)
    {
        m_MissionNow = new GameObject(Name.ToString()).AddComponent<MissionBase>();
        m_MissionNow.m_MissionName = Name;
        WindowManager.Instance.OpenWindow<Window_Common>(WindowName.Window_Common).RefreshName(m_MissionNow);
    }

    public MissionPanelBase OpenPanel(string Name)
    {
        return m_Panel = MakePanel(Name);
    }

    public MissionPanelBase OpenPop(string Name)
    {
        return m_Pop = MakePanel(Name);
    }

    MissionPanelBase MakePanel(string Name)
    {
        MissionPanelBase panel = Object.Instantiate(Resources.Load<GameObject>(Name)).GetComponent<MissionPanelBase>();
        // Init always runs before Open on each load.
        panel.Init();
        panel.Open();
        return panel;
    }

    public void ClosePanel()
    {
        m_Panel = Close(m_Panel);
    }

    public void ClosePop()
    {
        m_Pop = Close(m_Pop);
    }

    // A panel that has closed itself, as a story does, is not closed again.
    MissionPanelBase Close(MissionPanelBase Panel)
    {
        if (Panel != null && Panel.gameObject.activeInHierarchy)
        {
            Panel.Close();
        }
        return null;
    }
}
