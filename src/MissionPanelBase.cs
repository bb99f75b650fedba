/*
 * Base for level panels: Init is an empty hook, and Open and Close switch the panel's GameObject.
 */
using UnityEngine;

public class MissionPanelBase : MonoBehaviour {

    public string m_beginTextId;
    public string m_OpreationName;

    public virtual void Init()
    {
    }

    public virtual void Open()
    {
        gameObject.SetActive(true);
    }

    public virtual void Close()
    {
        gameObject.SetActive(false);
    }
}
