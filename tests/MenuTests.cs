using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class MenuTests : World
{
    static readonly string[] Levels = Enumerable.Range(0, 10).Select(i => "BtnLevel" + i).ToArray();

    [Fact]
    public void TheFirstRunUnlocksOnlyA0AndTheStatsRotate()
    {
        PlayerPrefs.SetInt("NUMCROSS", 4);
        PlayerPrefs.SetInt("NUMDEATHS", 2);
        PlayerPrefs.SetInt("TROPHYBRONZE3", 1);
        Host.Start();
        Assert.Equal(new[] { 1, 1, 0, 0, 0 }, new[] { "ALV", "ALV0", "ALV9", "BLV0", "BLV9" }.Select(k => PlayerPrefs.GetInt(k, -1)));
        Assert.Equal(new[] { "4 CROSS", "2 FAILS", "1/10 TROPHIES", "4 CROSS" }, Enumerable.Range(0, 4).Select(i =>
        {
            Host.Wait(i == 0 ? 0 : 3.1f);
            return Text("StatsMessage");
        }));
        Host.Click("BtnPlay");
        Assert.False(Host.Click("BtnPackB"));

        // Runs once: a level unlocked since stays unlocked on the next menu load.
        PlayerPrefs.SetInt("ALV1", 1);
        Host.Click("BtnModeBack");
        Application.LoadLevel("MenuScene");
        Host.Wait(2 * Host.Frame);
        Assert.Equal(1, PlayerPrefs.GetInt("ALV1"));
    }

    [Fact]
    public void LevelSelectShowsTwoPagesWithLocksAndStars()
    {
        Play();
        PlayerPrefs.SetInt("ATIME0", 150);
        PlayerPrefs.SetInt("ALV6", 1);
        PlayerPrefs.SetInt("ATIME6", 300);
        Host.Click("BtnPlay");
        Host.Click("BtnPackA");
        Assert.Equal(Levels.Select((l, i) => i < 5), Levels.Select(Shown));
        Assert.Equal("Stars3", Get<Image>("StarsLevel0").sprite.name);
        Assert.False(Host.Click("BtnLevel1"));
        Assert.False(Host.Click("BtnPrevPage"));

        Host.Click("BtnNextPage");
        Assert.Equal(Levels.Select((l, i) => i >= 5), Levels.Select(Shown));
        Assert.Equal("Stars2", Get<Image>("StarsLevel6").sprite.name);
        Assert.False(Host.Click("BtnLevel5"));
        Assert.False(Host.Click("BtnNextPage"));
        Host.Click("BtnPrevPage");
        Assert.True(Shown("BtnLevel0"));
        Host.Click("BtnNextPage");
        Host.Click("BtnLevel6");
        Assert.Equal("ALV6", Application.loadedLevelName);
    }

    [Fact]
    public void SettingsCycleQualityAndToggleBlurMusicAndSound()
    {
        PlayerPrefs.SetInt("MOTIONBLUR", 1);
        Play();
        Host.Click("BtnSettings");
        Assert.Equal("QUALITY : Fast", Text("BtnQuality"));
        for (int i = 0; i < 5; i++)
            Host.Click("BtnQuality");
        Assert.Equal("QUALITY : Fastest", Text("BtnQuality"));
        Assert.Equal(0, QualitySettings.GetQualityLevel());
        Assert.Equal(0, PlayerPrefs.GetInt("QUALITY"));

        MotionBlur blur = Get<MotionBlur>("Main Camera");
        Assert.False(blur.enabled || Get<Toggle>("ToggleMotionBlur").isOn);
        Host.Click("ToggleMotionBlur");
        Assert.True(blur.enabled && Get<Toggle>("ToggleMotionBlur").isOn);
        Assert.Equal(1, PlayerPrefs.GetInt("MOTIONBLUR"));

        AudioSource music = Get<AudioSource>("Music");
        Assert.True(music.isPlaying);
        Host.Click("BtnMusic");
        Assert.False(music.isPlaying);
        Assert.Equal("MusicOff", Get<Image>("BtnMusic").sprite.name);
        Host.Click("BtnMusic");
        Assert.True(music.isPlaying);
        Host.Click("BtnSound");
        Assert.Equal("SoundOff", Get<Image>("BtnSound").sprite.name);
        Assert.Equal(0, PlayerPrefs.GetInt("SFX"));

        Host.Wait(2);
        Assert.Matches("^FPS : 6[01]$", Text("TxtFPS"));
        Host.Click("BtnSettingsBack");
        Assert.False(Shown("TxtFPS"));

        // Saved settings come back on the next menu load; motion blur is turned off there.
        Application.LoadLevel("MenuScene");
        Host.Wait(2 * Host.Frame);
        Host.Click("BtnSettings");
        Assert.Equal("QUALITY : Fastest", Text("BtnQuality"));
        Assert.Equal("SoundOff", Get<Image>("BtnSound").sprite.name);
        Assert.Equal(0, PlayerPrefs.GetInt("MOTIONBLUR"));
    }

    [Fact]
    public void InfoOpensAndClosesAndRateOpensTheStorePage()
    {
        Play();
        Host.Click("BtnInfo");
        Assert.True(Shown("BtnInfoBack"));
        Host.Click("BtnInfoBack");
        Assert.False(Shown("BtnInfoBack"));
        Host.Click("BtnRate");
        Assert.Matches("OpenURL https://\\S+", Output.ToString());
    }

    [Fact]
    public void EscapeStepsBackOutOfThePanelsThenQuits()
    {
        bool quit = false;
        Action onQuit = () => quit = true;
        Application.quitting += onQuit;
        Play();
        Host.Click("BtnPlay");
        Host.Click("BtnPackA");
        Host.Press("Escape");
        Assert.True(Shown("BtnPackA") && !Shown("BtnLevel0"));
        Host.Press("Escape");
        Assert.True(Shown("BtnPlay") && !Shown("BtnPackA"));
        Assert.False(quit);
        Host.Press("Escape");
        Application.quitting -= onQuit;
        Assert.True(quit);
    }

    [Fact]
    public void AnAdShowsOnTheSecondAndFourthMenuLoadsOnly()
    {
        Host.Start();
        int[] shown = Enumerable.Range(0, 5).Select(i =>
        {
            Host.Wait(2.1f);
            Application.LoadLevel("MenuScene");
            Host.Wait(Host.Frame);
            return Regex.Matches(Output.ToString(), "Advertisement shown").Count;
        }).ToArray();
        Assert.Equal(new[] { 0, 1, 1, 2, 2 }, shown);

        // An ad that is not ready is tried again on the next load.
        GameScript.AdShownTimes = 2;
        Advertisement.ready = false;
        Host.Wait(2.1f);
        Assert.Equal(2, GameScript.AdShownTimes);
        Advertisement.ready = true;
        Application.LoadLevel("MenuScene");
        Host.Wait(2.2f);
        Assert.Equal(3, Regex.Matches(Output.ToString(), "Advertisement shown").Count);
    }
}
