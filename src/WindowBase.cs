/*
 * Base for windows: Init records the window's name once, and Open and Close switch its GameObject.
 */
using UnityEngine;

public class WindowBase : MonoBehaviour {

    protected WindowName m_WindowName;

    public virtual void Init(WindowName Name)
    {
        m_WindowName = Name;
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
