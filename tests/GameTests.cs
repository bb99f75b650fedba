/*
 * Drives the game's UI windows through their public button handlers and checks the resulting
 * texts, visibility, gold and console output. Start builds a new scene with a GameManager for each
 * test, and Level builds on it by entering the first level with a chosen amount of gold. Get and
 * Open find windows through the WindowName member that matches the class name. Console output goes
 * to m_Out, and Said searches it, so link opens, analytics events and sounds are checked as
 * printed lines.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One class, so the tests run one at a time: they share the stand-in's scene.
public class GameTests
{
    /// <summary>
    /// Replaced on every Start call, so Said only sees output written since the latest Start or
    /// Level.
    /// </summary>
    StringWriter m_Out;

    // The game as Unity starts it: a fresh scene, a GameObject with GameManager, one frame.
    Window_Start Start(int Language = 1)
    {
        // Redirected before the scene is built, so output written during startup is captured too.
        Console.SetOut(m_Out = new StringWriter());
        Host.NewScene();
        // Stored before GameManager exists so the first frame reads it: Start(2) gives the Chinese
        // start text.
        PlayerPrefs.SetInt("Language", Language);
        new GameObject("GameManager").AddComponent<GameManager>();
        // A zero-length frame lets the new GameManager set up its windows before the start window
        // is fetched.
        Host.Frame(0);
        return Get<Window_Start>();
    }

    Window_Common Level(int Gold = 0)
    {
        Window_Start start = Start();
        // Set before Btn_Start so the level's gold text shows it: Level(7) displays "7".
        GameDataManager.Gold = Gold;
        start.Btn_Start();
        return Get<Window_Common>();
    }

    /// <summary>
    /// Enum.Parse throws ArgumentException if no WindowName member has the exact class name.
    /// </summary>
    T Get<T>() where T : WindowBase => WindowManager.Instance.GetWindow<T>(Enum.Parse<WindowName>(typeof(T).Name));
    T Open<T>() where T : WindowBase => WindowManager.Instance.OpenWindow<T>(Enum.Parse<WindowName>(typeof(T).Name));
    /// <summary>
    /// SpendGold and SkipConfirm keep reading an earlier cw after calling CW() again, so they
    /// expect reopening to return the same dialog instance.
    /// </summary>
    Window_CW CW() => Open<Window_CW>();
    /// <summary>
    /// Uses activeInHierarchy, so an object under an inactive parent counts as hidden.
    /// </summary>
    bool Shown(Component c) => c.gameObject.activeInHierarchy;
    /// <summary>
    /// Matches whole lines only, so a prefix such as "open " plus a URL must be the entire printed
    /// line.
    /// </summary>
    bool Said(string line) => m_Out.ToString().Split('\n').Contains(line);

    [Fact]
    public void StartShowsItsTextInTheSavedLanguage()
    {
        Assert.Equal("开始游戏", Start(2).m_StartText.text);
    }

    [Fact]
    public void EnterLevelShowsNameAndGold()
    {
        Window_Common common = Level(7);
        Assert.Equal(("Level 1", "7"), (common.m_MissionNameText.text, common.m_GoldText.text));
    }

    [Fact]
    public void TapEffectPlaysOnlyOnEmptySpace()
    {
        Transform effect = Level().m_ClickEffectTrans;
        // A tap on empty space places the effect there: after 0.3 s its scale is part-way grown.
        // Two frames of 0.3 s end the effect, and a tap on the screen centre, which is not empty
        // space, leaves it at zero scale and alpha.
        Host.Tap(100, 200);
        Host.Frame(0.3f);
        Assert.Equal(100, effect.position.x);
        Assert.InRange(effect.localScale.x, 0.1f, 0.9f);
        Host.Frame(0.3f);
        Host.Tap(640, 360);
        Assert.Equal((0f, 0f), (effect.localScale.x, effect.GetComponent<Image>().color.a));
    }

    [Fact]
    public void PaidSkip()
    {
        Window_Common common = Level(10);
        int seen = -1;
        // Cost 6 against 10 gold: the callback sees 10, because gold is read before the deduction,
        // and the text then shows 4. A second skip with 4 left fails, and once the button is
        // hidden a skip changes nothing.
        common.ShowSkipBtn(6, () => seen = GameDataManager.Gold);
        common.Btn_Skip();
        Assert.Equal((10, "4"), (seen, common.m_GoldText.text));
        common.Btn_Skip();
        Assert.Equal("Not enough gold", CW().m_CWContent.text);
        common.HideSkipBtn();
        GameDataManager.Gold = 10;
        common.Btn_Skip();
        Assert.Equal(10, GameDataManager.Gold);
    }

    [Fact]
    public void ResetButton()
    {
        Window_Common common = Level();
        int resets = 0;
        common.ShowResetBtn(() => resets++);
        // Only one of the two reset clicks reaches the callback, as the final count of 1 shows.
        common.BtnSkipResetActive(false);
        common.Btn_Reset();
        Assert.False(Shown(common.m_ResetImage));
        common.HideReset();
        common.Btn_Reset();
        Assert.Equal(1, resets);
    }

    [Fact]
    public void OverlayButtons()
    {
        Window_Common common = Level(3);
        common.Btn_Help();
        common.Btn_BackToStart();
        common.Btn_GoStore();
        MissionPanelBase panel = MissionManager.Instance.OpenPanel("MissionPanelBase");
        MissionPanelBase pop = MissionManager.Instance.OpenPop("MissionPanelBase");
        common.Btn_PanelClose();
        // Help, home and store open their windows with the store showing gold 3. The panel close
        // hides the panel but not the pop, which needs its own close.
        Assert.Equal((true, true, "3", false, true), (Shown(Get<Window_AlreadyBuyTip>()), Get<Window_Setting>().m_HorizontalGo.activeInHierarchy, Get<Window_Store>().m_GoldCount.text, Shown(panel), Shown(pop)));
        common.Btn_PopClose();
        Assert.False(Shown(pop));
    }

    [Fact]
    public void DialogMessagesAndCancel()
    {
        Start();
        UIRoot.Instance.m_LoadingGo.SetActive(true);
        Window_CW cw = CW();
        // Besides its message, the connection-failed dialog turns off the loading overlay.
        cw.ShowConnectionFailed();
        Assert.False(UIRoot.Instance.m_LoadingGo.activeInHierarchy);
        cw.ShowAdEnough();
        Assert.Equal("No more ads today", cw.m_CWContent.text);
        cw.ShowAdNotReady();
        // Cancel hides the dialog but leaves its last message in place.
        cw.Btn_CWCancel();
        Assert.Equal(("The ad is not ready", false), (cw.m_CWContent.text, Shown(cw)));
    }

    [Fact]
    public void Congratulation()
    {
        // Each pass calls Level, which resets the captured output, so the second pass cannot see
        // the first pass's link open. Both buttons run the callback once and return to the start
        // window; only Yes opens the link.
        foreach (bool yes in new[] { true, false })
        {
            Level();
            int done = 0;
            Window_CW cw = CW();
            cw.ShowCongratulation(() => done++);
            (yes ? (Action)cw.Btn_CWYes : cw.Btn_CWCancel)();
            Assert.Equal((yes, 1, true), (Said("open " + AppConst.LikeUrl), done, Shown(Get<Window_Start>())));
        }
    }

    [Fact]
    public void SpendGold()
    {
        Level(5);
        int seen = -1;
        Window_CW cw = CW();
        // 5 gold minus 3 leaves 2, and the callback sees 5. The repeat costs 3 against 2 gold, so
        // it shows the shortage message. Yes then closes the tip and opens the store.
        cw.ShowUseGoldConfirm(3, () => seen = GameDataManager.Gold);
        cw.Btn_CWYes();
        Assert.Equal((5, 2), (seen, GameDataManager.Gold));
        Open<Window_AlreadyBuyTip>();
        CW().ShowUseGoldConfirm(3, null);
        Assert.Equal("Not enough gold", cw.m_CWContent.text);
        cw.Btn_CWYes();
        Assert.Equal((false, true), (Shown(Get<Window_AlreadyBuyTip>()), Shown(Get<Window_Store>())));
    }

    [Fact]
    public void RewardGold()
    {
        Start();
        Open<Window_Store>();
        // Starting from 0 gold, a reward of 36 sets the total and the store label.
        CW().ShowRewardGold(36);
        Assert.Equal((36, "36"), (GameDataManager.Gold, Get<Window_Store>().m_GoldCount.text));
    }

    [Fact]
    public void WatchAdReward()
    {
        Start();
        Window_Store store = Open<Window_Store>();
        Window_CW cw = CW();
        // Yes counts one ad, adds 15 gold, shows the floating text and prints the analytics event.
        cw.ShowADConfirm(15);
        cw.Btn_CWYes();
        Assert.Equal((1, "15", "You got 15 gold"), (GameDataManager.AdCount, store.m_GoldCount.text, UIRoot.Instance.m_FloatingText.text));
        Assert.True(Said("analytics event 激励广告送金币"));
    }

    [Fact]
    public void Appraise()
    {
        Start();
        Window_Store store = Open<Window_Store>();
        Window_CW cw = CW();
        cw.ShowAppraiseConfirm(50);
        cw.Btn_CWYes();
        // The reward is delayed: at 2.9 s the button is disabled and the link opened, but gold is
        // still 0. By 3.1 s the 50 gold and the appraise flag are set and the button is hidden.
        Host.Frame(2.9f);
        Assert.Equal((false, true, 0), (store.m_BtnAprise.enabled, Said("open " + AppConst.LikeUrl), GameDataManager.Gold));
        Host.Frame(0.2f);
        Assert.Equal((50, true, false), (GameDataManager.Gold, GameDataManager.IsAppraise, Shown(store.m_BtnAprise)));
    }

    [Fact]
    public void DeleteSave()
    {
        Window_Start start = Start(2);
        // Deleting the save resets the language from 2 to 1, and the start text returns to
        // English.
        start.Btn_DeleteSave();
        CW().Btn_CWYes();
        Assert.Equal((1, "Start"), (GameDataManager.Language, start.m_StartText.text));
    }

    [Fact]
    public void SkipConfirm()
    {
        Level(8);
        int seen = -1;
        Window_CW cw = CW();
        // 8 minus 5 leaves 3. Gold is then dropped to 2 after the cost-3 confirm opens, and the
        // shortage shows on Yes, so gold is checked when the button is clicked.
        cw.ShowSkipConfirm(5, () => seen = GameDataManager.Gold);
        cw.Btn_CWYes();
        Assert.Equal((8, 3), (seen, GameDataManager.Gold));
        CW().ShowSkipConfirm(3, null);
        GameDataManager.Gold = 2;
        cw.Btn_CWYes();
        Assert.Equal("Not enough gold", cw.m_CWContent.text);
    }

    [Fact]
    public void ChooseBirdAndSkipStory()
    {
        Start();
        int runs = 0;
        CW().ConfirmChooseBird(() => runs++);
        CW().Btn_CWYes();
        CW().ShowSkipIllustration(() => runs++);
        CW().Btn_CWYes();
        Assert.Equal(2, runs);
    }

    Window_Illustration Story()
    {
        return (Window_Illustration)MissionManager.Instance.OpenPanel("Window_Illustration");
    }

    [Fact]
    public void PictureStory()
    {
        Level();
        Window_Illustration story = Story();
        int done = 0;
        story.SetCompleteAction(() => done++);
        Host.Frame(0.25f);
        // The subtitle types out over time, so after 0.25 s only a partial line shows.
        Assert.Equal("A bir", story.m_subtitleText.text);
        story.Btn_ContentClick();
        story.Btn_ContentClick();
        Host.Frame(2);
        Assert.Equal("The wind took its nest.", story.m_subtitleText.text);
        story.Btn_ContentClick();
        Host.Frame(1);
        // After the third click the third picture is hidden within a second.
        Assert.False(Shown(story.m_IllustrationImage[2].m_image));
        Host.Frame(1);
        Host.Frame(2);
        story.Btn_ContentClick();
        Host.Frame(0.5f);
        // The shade is half faded at 0.5 s and the completion action has not run yet. By 1.1 s it
        // has run once, the story is closed and "Story1" is recorded.
        Assert.Equal((0.5f, 0), (story.m_shadeImage.color.a, done));
        Host.Frame(0.6f);
        Assert.Equal((1, false, true), (done, Shown(story), GameDataManager.GetOperationData("Story1")));
        GameManager.Instance.BackToStart();
        story = Story();
        // With "Story1" saved, a reopened story closes itself on its first frame.
        Host.Frame(0);
        Assert.False(Shown(story));
        // A last picture with two subtitles shows both, then skip asks and closes.
        PlayerPrefs.DeleteAll();
        story = Story();
        story.m_IllustrationImage = story.m_IllustrationImage.Take(1).ToArray();
        Host.Frame(2);
        story.Btn_ContentClick();
        Host.Frame(2);
        Assert.Equal("The wind took its nest.", story.m_subtitleText.text);
        story.SkipWindows();
        CW().Btn_CWYes();
        Host.Frame(1.1f);
        // Skipping closes the story within 1.1 s while done stays at 1.
        Assert.Equal((false, 1), (Shown(story), done));
    }

    [Fact]
    public void Pause()
    {
        Level();
        UIRoot.Instance.m_fingerHint.setShowFinger();
        Open<Window_Pause>().Close();
        // Opening and closing the pause window prints the banner shown and hidden lines and hides
        // the finger hint.
        Assert.Equal((true, true, false), (Said("banner shown clue"), Said("banner hidden clue"), Shown(UIRoot.Instance.m_fingerHint)));
    }

    [Fact]
    public void Language()
    {
        Level();
        Window_Setting setting = Open<Window_Setting>();
        // Six clicks move from language 1 to 7, which relabels the setting, level and start
        // windows in Spanish. The next click brings back English.
        for (int i = 2; i <= 7; i++)
        {
            setting.Btn_LanguageClick();
        }
        Assert.Equal(("Español", "Nivel 1", "Jugar"), (setting.m_LanguageText.text, Get<Window_Common>().m_MissionNameText.text, Get<Window_Start>().m_StartText.text));
        setting.Btn_LanguageClick();
        Assert.Equal("Settings", setting.m_TitleText.text);
    }

    [Fact]
    public void Sound()
    {
        Start();
        Window_Setting setting = Open<Window_Setting>();
        AudioSource music = SoundManager.Instance.GetComponent<AudioSource>();
        setting.Btn_SoundClick();
        Host.Frame(0.3f);
        // Turning sound off stops the music, sets the label to OFF, slides the knob to x 23 within
        // 0.3 s and plays no click sound. Turning it on plays both.
        Assert.Equal((false, "OFF", 23f, false), (music.isPlaying, setting.m_SoundText.text, setting.m_SoundBtnTrans.anchoredPosition.x, Said("sound button")));
        setting.Btn_SoundClick();
        Assert.Equal((true, "ON", true), (music.isPlaying, setting.m_SoundText.text, Said("sound button")));
    }

    [Fact]
    public void SettingsLinks()
    {
        Level();
        Window_Setting setting = Open<Window_Setting>();
        setting.Btn_Like();
        setting.Btn_MoreGame();
        setting.Btn_Store();
        Assert.Equal((true, true, true, false), (Shown(Get<Window_Share>()), Said("open " + AppConst.MoreGameUrl), Shown(Get<Window_Store>()), setting.m_MoreGameGo.activeInHierarchy));
        // Flags are set only while the window opens and cleared afterwards, which shows that the
        // more-games row is decided on opening.
        GameDataManager.ServerBackInfo = GameDataManager.IsShowAd = true;
        Open<Window_Setting>();
        GameDataManager.ServerBackInfo = GameDataManager.IsShowAd = false;
        Assert.True(setting.m_MoreGameGo.activeInHierarchy);
        setting.Btn_Home();
        Assert.True(Shown(Get<Window_Start>()));
    }

    [Fact]
    public void Share()
    {
        Start();
        Window_Share share = Open<Window_Share>();
        share.Btn_Taptap();
        share.Btn_Weibo();
        share.Btn_Comment();
        Assert.True(Said("open " + AppConst.TaptapUrl) && Said("open " + AppConst.weiboUrl) && Said("open " + AppConst.LikeUrl));
        Start();
        // With this flag set, a newly opened share window hides the TapTap image.
        UIRoot.Instance.m_isGoodGame = true;
        Assert.False(Shown(Open<Window_Share>().m_taptapImage));
    }
}
