using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class LevelTests : World
{
    [Fact]
    public void APassingCrossingIsTimedRatedSavedAndUnlocksTheNextLevel()
    {
        Play("ALV0");
        Cross();
        int time = PlayerPrefs.GetInt("ATIME0");
        Assert.InRange(time, 100, 199);
        Assert.Equal(string.Empty + time * 0.01, Text("TimeText"));
        Assert.Equal("TEST PASSED", Text("TestPassMessage"));
        Assert.Equal("", Text("NewScoreMessage"));
        Assert.Equal("Stars3", Get<Image>("StarRating").sprite.name);
        Assert.Equal(new[] { false, false, true, true }, new[] { "BtnCross", "BtnRestart", "BtnEndRestart", "BtnEndNextLevel" }.Select(Shown));
        Assert.True(Get<ParticleSystem>("Fireworks").isPlaying);
        Assert.Equal(1, PlayerPrefs.GetInt("ALV1"));
        Assert.Equal(1, PlayerPrefs.GetInt("NUMCROSS"));

        // A slower time is not saved; a better one is, with NEW HIGHSCORE.
        Host.Click("BtnEndRestart");
        Host.Wait(0.5f);
        Cross();
        Assert.Equal(time, PlayerPrefs.GetInt("ATIME0"));
        Assert.Equal("", Text("NewScoreMessage"));
        PlayerPrefs.SetInt("ATIME0", 999);
        Host.Click("BtnEndRestart");
        Cross();
        Assert.Equal(string.Empty + PlayerPrefs.GetInt("ATIME0") * 0.01, Text("TimeText"));
        Assert.Equal("NEW HIGHSCORE", Text("NewScoreMessage"));
    }

    [Fact]
    public void AHitFailsTheTestShakesThenZoomsTheCameraAndSoundsOnlyWhenOn()
    {
        Play("ALV0");
        Host.Wait(1.5f);
        Host.Press("Space");
        while (Text("TestPassMessage") != "TEST FAILED")
            Host.Wait(Host.Frame);
        Assert.Equal(1, PlayerPrefs.GetInt("NUMDEATHS"));
        Assert.True(Get<Button>("BtnRestart").interactable);
        Assert.True(Get<AudioSource>("Robot").isPlaying);
        Assert.True(Get<ParticleSystem>("HitParticles").isPlaying);
        Assert.Contains(new[] { "Car0", "Car1" }, car => !Get<Rigidbody>(car).isKinematic);
        Assert.True(Get<BloomOptimized>("Main Camera").enabled);

        Transform camera = GameObject.Find("Main Camera").transform, robot = GameObject.Find("Robot").transform;
        Vector3 before = camera.position;
        Host.Wait(0.2f);
        Assert.Equal(before.z, camera.position.z);
        Assert.NotEqual(before.x, camera.position.x);
        Host.Wait(0.1f);
        Vector3 shaken = camera.position;
        Host.Wait(1);
        Assert.Equal(shaken, camera.position);
        Host.Wait(6);
        Assert.InRange((robot.position - camera.position).sqrMagnitude, 0, 1);
        Assert.False(Get<BloomOptimized>("Main Camera").enabled);

        PlayerPrefs.SetInt("SFX", 0);
        Host.Click("BtnRestart");
        CrossLate();
        Assert.Equal("TEST FAILED", Text("TestPassMessage"));
        Assert.False(Get<AudioSource>("Robot").isPlaying);
        Assert.Equal(2, PlayerPrefs.GetInt("NUMDEATHS"));
    }

    [Fact]
    public void TrophiesAreGivenOnceAndRotate()
    {
        Play("ALV9");
        PlayerPrefs.SetInt("ALV9", 1);
        Cross();
        Assert.Equal("FIRST PASS", Text("AchievementMessage"));
        Host.Wait(2.5f);
        Assert.Equal("MASTER CROSSER!", Text("AchievementMessage"));
        Host.Wait(2.5f);
        Assert.Equal("FIRST PASS", Text("AchievementMessage"));

        Host.Click("BtnEndRestart");
        PlayerPrefs.SetInt("TROPHYBRONZE4", 1);
        Cross();
        Assert.Null(Text("AchievementMessage"));
        Assert.Equal(3, Enumerable.Range(0, 10).Count(i => PlayerPrefs.GetInt("TROPHYBRONZE" + i) == 1));
    }

    [Fact]
    public void WinsInARowGiveDoubleThenHattrickAndAFailStartsTheCountAgain()
    {
        Play("ALV0");
        string[] given = new[] { true, true, false, true, true, true }.Select(win =>
        {
            Host.Click(win ? "BtnCross" : "BtnRestart");
            if (win)
                Cross();
            else
                CrossLate();
            string trophy = Text("AchievementMessage");
            Host.Click(win ? "BtnEndRestart" : "BtnRestart");
            return trophy;
        }).ToArray();
        Assert.Equal(new[] { "FIRST PASS", "DOUBLE CROSS", "FIRST FAIL", null, null, "HATTRICK CROSS" }, given);
    }

    [Fact]
    public void RestartNextLevelAndBackToMenu()
    {
        Play("ALV0");
        Cross();
        Host.Click("BtnEndNextLevel");
        Assert.Equal("ALV1", Application.loadedLevelName);
        GameObject robot = GameObject.Find("Robot");
        Host.Press("R");
        Assert.Equal("ALV1", Application.loadedLevelName);
        Assert.NotSame(robot, GameObject.Find("Robot"));
        Host.Press("Fire2");
        Assert.Equal(1, Application.loadedLevel - 1);

        Host.Press("Escape");
        Assert.Equal("MenuScene", Application.loadedLevelName);
        Assert.Equal(-1, PlayerPrefs.GetInt("CAMID", -1));
        Application.LoadLevel("BLV9");
        Host.Wait(2 * Host.Frame);
        Cross();
        Host.Click("BtnEndNextLevel");
        Assert.Equal("MenuScene", Application.loadedLevelName);
        Application.LoadLevel("BLV3");
        Host.Wait(2 * Host.Frame);
        Host.Click("BtnMenu");
        Assert.Equal("MenuScene", Application.loadedLevelName);
    }

    [Fact]
    public void TheCameraOpensWithItsMoveThenCyclesFourViewpointsAndKeepsTheView()
    {
        Play("ALV0");
        Transform camera = Camera.main.transform;
        Assert.Equal(GameObject.Find("CamCloseup").transform.position, camera.position);
        Host.Wait(1.5f);
        Assert.InRange(camera.position.y, 2.1f, 7.9f);
        Host.Wait(1.5f);
        Assert.True(Get<CameraScript>("Main Camera").isAtTop);
        Assert.InRange((GameObject.Find("CamLong").transform.position - camera.position).sqrMagnitude, 0, 0.01f);
        Assert.Equal(35, camera.rotation.eulerAngles.x, 2);

        string[] boxes = { "CamCloseup", "CamLong", "CamOrthoOne", "CamOrthoTwo", "CamCloseup" };
        foreach (string box in boxes)
        {
            Host.Click("BtnCamera");
            Assert.Equal(GameObject.Find(box).transform.position, camera.position);
            Assert.Equal(box.StartsWith("CamOrtho"), Camera.main.orthographic);
        }
        Host.Click("BtnCamera");
        Host.Click("BtnCamera");
        Assert.Equal(2, PlayerPrefs.GetInt("CAMID"));

        Host.Press("R");
        Assert.Equal(GameObject.Find("CamOrthoOne").transform.position, Camera.main.transform.position);
        Assert.Equal(-20, Camera.main.nearClipPlane);
    }

    [Fact]
    public void ATimeOnA9UnlocksTheTrickyPack()
    {
        Play("ALV9");
        PlayerPrefs.SetInt("ALV9", 1);
        Cross();
        Assert.Equal("TRICKY PACK UNLOCKED", Text("TestPassMessage"));
        Host.Click("BtnMenu");
        Host.Click("BtnPlay");
        Assert.True(Host.Click("BtnPackB"));
        Assert.True(Get<Button>("BtnLevel0").interactable);
        Assert.False(Get<Button>("BtnLevel1").interactable);
        Assert.Equal(1, PlayerPrefs.GetInt("BLV"));
    }
}
