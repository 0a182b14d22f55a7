/*
 * Checks the start scene's anti-addiction dialog, how ads are set up, and word lookups by culture.
 * Output captures what an action prints, so the tests can read log lines from the stub SDKs.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class StartTests
{
    //运行 action，返回它打印到控制台的内容
    static string Output(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            // Console.Out is restored even if the action throws, so later output goes back to the
            // real console.
            Console.SetOut(console);
        }
        return output.ToString();
    }

    [Fact]
    public void RefusedAntiAddictionCheckShowsTheDialogToQuitOrAskAgain()
    {
        Program.RegisterScenes();
        // Loading scene 0 starts analytics and runs the anti-addiction check. The check fails, so
        // the dialog opens.
        string started = Output(() => SceneManager.LoadScene(0));
        Assert.Contains("Umeng: 统计开始", started);
        Assert.Contains("请完成防沉迷实名认证", Object.FindObjectsOfType<DialogController>()[0].messageText.text);

        // Button 1 asks again, so a fresh dialog replaces the old one and exactly one is left.
        Program.Run("dialog 1");
        Assert.Single(Object.FindObjectsOfType<DialogController>());

        bool quit = false;
        Action onQuit = () => quit = true;
        Application.quitting += onQuit;
        string quitting = Output(() => Program.Run("dialog 0"));
        // The handler is removed so that it does not fire in later tests.
        Application.quitting -= onQuit;
        Assert.True(quit);
        Assert.Contains("防沉迷: 退出登录", quitting);
        Assert.Empty(Object.FindObjectsOfType<DialogController>());

        Program.Run("click IntoNext");
        Assert.Single(Object.FindObjectsOfType<MainMenu>());
    }

    [Fact]
    public void InitAdRefusesARepeatAndRewardedVideoCallsTheReward()
    {
        AdController ads = new AdController();
        ads.InitAd(enSDKType.GroMore, enAdType.Banner, "", "banner");
        // A second Banner setup is refused even with a different unit id.
        Assert.Contains("Banner被重复初始化", Output(() => ads.InitAd(enSDKType.GroMore, enAdType.Banner, "", "banner2")));
        ads.InitAd(enSDKType.GroMore, enAdType.Rewarded, "", "rewarded");
        Assert.Contains("重复初始化", Output(() => ads.InitAd(enSDKType.GroMore, enAdType.Rewarded, "", "rewarded")));

        Program.RegisterScenes();
        SceneManager.LoadScene(0);
        bool rewarded = false;
        string shown = Output(() => AdController.adControllerInsta.ShowRewardBasedVideoAd(() => rewarded = true, null, null));
        Assert.True(rewarded);
        Assert.Contains("WanChengGuanKan", shown);
    }

    [Fact]
    public void LocalizedWordsFallBackToChinese()
    {
        Program.RegisterScenes();
        SceneManager.LoadScene(0);
        Assert.Equal("开  始", Object.FindObjectsOfType<LocalizationText>()[0].GetComponent<Text>().text);

        CultureInfo culture = CultureInfo.CurrentCulture;
        // A culture that has no text of its own; both words are expected to come back in Chinese.
        CultureInfo.CurrentCulture = new CultureInfo("fr-FR");
        try
        {
            Assert.Equal("我懂了", LocalizationManager.GetGameString(enStringEnum.我懂了));
            Assert.Equal("完成提示", LocalizationManager.GetGameString(enStringEnum.完成提示));
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }
}
