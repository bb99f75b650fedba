/*
 * Extension helpers: SetText looks a TextID up in the loaded texts by its integer value as a
 * string, and the others switch a component's whole GameObject on or off.
 */
using UnityEngine;
using UnityEngine.UI;

public static class ExtendClass {

    public static void SetText(this Text Text, TextID Id)
    {
        Text.text = LanguageManager.Instance.GetText(((int)Id).ToString());
    }

    public static void Show(this Component Component)
    {
        Component.gameObject.SetActive(true);
    }

    public static void Hide(this Component Component)
    {
        Component.gameObject.SetActive(false);
    }

    public static void SetActive(this Component Component, bool isActive)
    {
        Component.gameObject.SetActive(isActive);
    }
}
