/*
 * Keeps one window per WindowName, loaded the first time from the Resources prefab of that name
 * and reused after that. GetWindow gives null for a window that was never opened, or for one that
 * is not of type T.
 */
using System.Collections.Generic;
using UnityEngine;

public class WindowManager : MonoBehaviour {

    public static WindowManager Instance;

    Dictionary<WindowName, WindowBase> m_Windows = new Dictionary<WindowName, WindowBase>();

    void Awake()
    {
        Instance = this;
    }

    // Makes the window from its prefab the first time, then opens it.
    public T OpenWindow<T>(WindowName Name) where T : WindowBase
    {
        T window = GetWindow<T>(Name);
        if (window == null)
        {
            window = Object.Instantiate(Resources.Load<GameObject>(Name.ToString())).GetComponent<T>();
            // Init runs only on this first load; reopening just calls Open.
            window.Init(Name);
            m_Windows[Name] = window;
        }
        window.Open();
        return window;
    }

    public T GetWindow<T>(WindowName Name) where T : WindowBase
    {
        return m_Windows.GetValueOrDefault(Name) as T;
    }
}
