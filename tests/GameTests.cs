using System;
using System.IO;
using UnityEngine;
using Xunit;

public class GameTests
{
    StringWriter m_Out = new StringWriter();

    // The game as Unity starts it: a fresh scene, a GameObject with GameManager, one frame.
    Window_Start Start(int Language = 1)
    {
        Console.SetOut(m_Out);
        Host.NewScene();
        PlayerPrefs.SetInt("Language", Language);
        new GameObject("GameManager").AddComponent<GameManager>();
        Host.Frame(0);
        return WindowManager.Instance.GetWindow<Window_Start>(WindowName.Window_Start);
    }

    [Fact]
    public void StartShowsTheStartScreenInTheSavedLanguage()
    {
        Window_Start start = Start(2);
        Assert.True(start.gameObject.activeSelf);
        Assert.Equal("开始游戏", start.m_StartText.text);
    }
}
