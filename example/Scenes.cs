/*
 * Creates each scene's objects by name on request: Build picks Menu or Level, and those lay out a
 * hierarchy through the helpers Obj, Add, Btn, Canvas and Message. They then join the game's
 * scripts to one another and to their buttons by setting fields and onClick actions. The sprite
 * and clip fields are made once, when the class is first used, and are shared by every scene
 * built. AddComponent sends Awake at once, so a script's Awake runs before this code sets its
 * fields; whatever a script must find on its object is added before it.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Builds the game's scenes in code from the real scripts, in place of scene files. Sprites and
/// clips are blank named placeholders, made once like a project's assets.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Stars0 to Stars3, given in index order to each sprRate0 to sprRate3 set below.
    /// </summary>
    static readonly Sprite[] Stars = Enumerable.Range(0, 4).Select(i => Asset<Sprite>("Stars" + i)).ToArray();
    static readonly Sprite Thumb = Asset<Sprite>("Thumb");
    static readonly Sprite MusicOn = Asset<Sprite>("MusicOn");
    static readonly Sprite MusicOff = Asset<Sprite>("MusicOff");
    static readonly Sprite SoundOn = Asset<Sprite>("SoundOn");
    static readonly Sprite SoundOff = Asset<Sprite>("SoundOff");
    static readonly Sprite Intro = Asset<Sprite>("Intro");
    static readonly AudioClip MenuTheme = Asset<AudioClip>("MenuTheme");
    static readonly AudioClip Crash = Asset<AudioClip>("Crash");

    /// <summary>
    /// Only the name is set. Since the results sit in static readonly fields, each rebuilt scene
    /// reuses the same instances.
    /// </summary>
    static T Asset<T>(string name) where T : UnityEngine.Object, new()
    {
        return new T { name = name };
    }

    /// <summary>MenuScene, or a level, ALVn or BLVn, whose pack and number come from its name.</summary>
    public static void Build(string name)
    {
        if (name == GameScript.SCN_MENU)
            Menu();
        else
            Level(name.StartsWith(GameScript.SD_B_LVL_PACK) ? GameScript.eLvlPack.eBPack : GameScript.eLvlPack.eAPack, name[3] - '0');
    }

    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject obj = new GameObject(name);
        // The parent is set first; its setter keeps the world position, but localPosition is then
        // overwritten. So x, y and z end up relative to the parent, or to the world for a root
        // object.
        obj.transform.parent = parent?.transform;
        obj.transform.localPosition = new Vector3(x, y, z);
        return obj;
    }

    static T Add<T>(GameObject parent, string name) where T : Component, new()
    {
        // The component goes on a new child named name, not on parent itself.
        return Obj(name, parent).AddComponent<T>();
    }

    static GameObject Btn(string name, GameObject parent, Action onClick)
    {
        Button button = Add<Button>(parent, name);
        button.onClick = onClick;
        return button.gameObject;
    }

    static Canvas Canvas()
    {
        GameObject canvas = Obj("Canvas");
        // Each scene gets its own root Canvas, with an 800 by 600 rect at the origin.
        canvas.AddComponent<RectTransform>().rect = new Rect(0, 0, 800, 600);
        return canvas.AddComponent<Canvas>();
    }

    static SlideTextScript Message(string name, Canvas canvas, GameObject parent)
    {
        GameObject message = Obj(name, parent);
        // Text is added before SlideTextScript, so it is already on the object when that script's
        // Awake runs. canvas is set only after Awake.
        message.AddComponent<Text>();
        SlideTextScript slide = message.AddComponent<SlideTextScript>();
        slide.canvas = canvas;
        return slide;
    }

    static void Menu()
    {
        Canvas canvas = Canvas();
        // Made before the menu, whose Start shows the first stat on it.
        SlideTextScript stats = Message("StatsMessage", canvas, canvas.gameObject);
        MenuScript menu = Obj("Menu").AddComponent<MenuScript>();
        // Only MenuScript answers the menu's keys; the game script serves ratings and loading.
        menu.mainScript = Obj("GameScript").AddComponent<GameScript>();
        menu.mainScript.enabled = false;

        menu.MainPanel = Obj("MainPanel", canvas.gameObject);
        Btn("BtnPlay", menu.MainPanel, menu.ShowModeSelect);
        Btn("BtnSettings", menu.MainPanel, menu.ShowSettings);
        Btn("BtnInfo", menu.MainPanel, menu.ShowInfo);
        Btn("BtnRate", menu.MainPanel, menu.ShowRatingPage);
        // Moved under MainPanel once the menu exists. Both sit at the origin, so it keeps its
        // place, and it is now inactive in the hierarchy whenever MainPanel is.
        stats.transform.parent = menu.MainPanel.transform;
        menu.StatsMessage = stats;

        menu.ModeSelectPanel = Obj("ModeSelectPanel", canvas.gameObject);
        // Index 0 opens pack A and index 1 opens pack B through ShowLevelSelect.
        menu.BtnModeThumbs = new[]
        {
            Btn("BtnPackA", menu.ModeSelectPanel, () => menu.ShowLevelSelect(0)),
            Btn("BtnPackB", menu.ModeSelectPanel, () => menu.ShowLevelSelect(1)),
        };
        Btn("BtnModeBack", menu.ModeSelectPanel, menu.HideModeSelect);

        menu.LevelSelectPanel = Obj("LevelSelectPanel", canvas.gameObject);
        // Ten buttons, BtnLevel0 to BtnLevel9. Each lambda keeps its own level, so button n calls
        // LoadLevel(n). Each has the Thumb image, a LvlBtnScript with the star sprites, and a
        // child StarsLevel image with no sprite yet.
        menu.BtnLevelThumbs = Enumerable.Range(0, 10).Select(level =>
        {
            GameObject thumb = Btn("BtnLevel" + level, menu.LevelSelectPanel, () => menu.LoadLevel(level));
            thumb.AddComponent<Image>().sprite = Thumb;
            LvlBtnScript rating = thumb.AddComponent<LvlBtnScript>();
            (rating.sprRate0, rating.sprRate1, rating.sprRate2, rating.sprRate3) = (Stars[0], Stars[1], Stars[2], Stars[3]);
            Add<Image>(thumb, "StarsLevel" + level);
            return thumb;
        }).ToArray();
        // The two page buttons pass the fixed pages 1 and 0 to ShowLevelButtons.
        menu.BtnNextLevelsPage = Btn("BtnNextPage", menu.LevelSelectPanel, () => menu.ShowLevelButtons(1));
        menu.BtnPrevLevelsPage = Btn("BtnPrevPage", menu.LevelSelectPanel, () => menu.ShowLevelButtons(0));
        Btn("BtnLevelBack", menu.LevelSelectPanel, menu.HideLevelSelect);

        menu.SettingsPanel = Obj("SettingsPanel", canvas.gameObject);
        menu.TxtFPS = Add<Text>(menu.SettingsPanel, "TxtFPS");
        // The Text goes on the BtnQuality object itself, so Show prints its text together with
        // (press).
        menu.TxtQualityLevel = Btn("BtnQuality", menu.SettingsPanel, menu.SelectNextQuality).AddComponent<Text>();
        // Add puts the Toggle on a child named ToggleMotionBlur; Host.Click flips isOn before
        // calling ToggleMotionBlur.
        menu.ToggleBtnMotionBlur = Add<Toggle>(menu.SettingsPanel, "ToggleMotionBlur");
        menu.ToggleBtnMotionBlur.onClick = menu.ToggleMotionBlur;
        (menu.TexMusicOn, menu.TexMusicOff, menu.TexSndOn, menu.TexSndOff) = (MusicOn, MusicOff, SoundOn, SoundOff);
        menu.ImgMusic = Btn("BtnMusic", menu.SettingsPanel, menu.ToggleMusic).AddComponent<Image>();
        menu.ImgMusic.sprite = MusicOn;
        menu.ImgSnd = Btn("BtnSound", menu.SettingsPanel, menu.ToggleSound).AddComponent<Image>();
        menu.ImgSnd.sprite = SoundOn;
        Btn("BtnSettingsBack", menu.SettingsPanel, menu.HideSettings);

        menu.InfoPanel = Obj("InfoPanel", canvas.gameObject);
        Btn("BtnInfoBack", menu.InfoPanel, menu.HideInfo);
        // These four panels start inactive, leaving MainPanel as the only panel active at start.
        foreach (GameObject panel in new[] { menu.ModeSelectPanel, menu.LevelSelectPanel, menu.SettingsPanel, menu.InfoPanel })
            panel.SetActive(false);

        GameObject intro = Obj("IntroImage", canvas.gameObject);
        intro.AddComponent<Image>().sprite = Intro;
        intro.AddComponent<FadeInScript>().canvas = canvas;

        GameObject camera = Obj("Main Camera", null, 0, 1, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<MotionBlur>();
        GameObject music = Obj("Music");
        music.AddComponent<AudioSource>().clip = MenuTheme;
        // The source and its clip come before MusicSingleton, so they are on the object when its
        // Awake runs.
        music.AddComponent<MusicSingleton>();
        Obj("EventSystemChecker").AddComponent<EventSystemChecker>();
        Obj("TitleRobot", null, 20, 0, 5).AddComponent<TitleScript>().goingLeftOrRight = true;
    }

    static void Level(GameScript.eLvlPack pack, int level)
    {
        Canvas canvas = Canvas();
        GameObject scripts = Obj("Scripts");
        // LaneSpeeds comes first, so it is already on Scripts when GameScript and UIScript run
        // Awake. Its two entries line up with the cars' lanes 0 and 1.
        scripts.AddComponent<LaneSpeeds>().LaneSpeedArray = new[] { 10f, 10f };
        GameScript game = scripts.AddComponent<GameScript>();
        UIScript hud = scripts.AddComponent<UIScript>();
        (game.currentPack, game.currentLevel, game.uiHandler, hud.mainScript) = (pack, level, hud, game);

        GameObject ui = canvas.gameObject;
        hud.BtnCross = Btn("BtnCross", ui, hud.StartCrossing).GetComponent<Button>();
        // Restart is offered once a crossing fails.
        hud.BtnRestart = Btn("BtnRestart", ui, hud.RestartLevel).GetComponent<Button>();
        hud.BtnRestart.interactable = false;
        hud.BtnEndRestart = Btn("BtnEndRestart", ui, hud.RestartLevel).GetComponent<Button>();
        hud.BtnEndNextLevel = Btn("BtnEndNextLevel", ui, hud.LoadNextLevel).GetComponent<Button>();
        Btn("BtnCamera", ui, hud.ToggleCamera);
        Btn("BtnMenu", ui, hud.BackToMenu);
        hud.TimeText = Add<Text>(ui, "TimeText");
        hud.StarRating = Add<Image>(ui, "StarRating");
        (hud.sprRate0, hud.sprRate1, hud.sprRate2, hud.sprRate3) = (Stars[0], Stars[1], Stars[2], Stars[3]);
        hud.TestPassMessage = Message("TestPassMessage", canvas, ui);
        hud.NewScoreMessage = Message("NewScoreMessage", canvas, ui);
        hud.AchievementMessage = Message("AchievementMessage", canvas, ui);

        // The robot is made after both scripts exist, since it is handed the GameScript.
        game.player = Robot(game);

        // Placed at the same point as CamLong, (0, 8, 6), though not yet turned.
        GameObject camera = Obj("Main Camera", null, 0, 8, 6);
        CameraScript view = camera.AddComponent<CameraScript>();
        view.mainCam = camera.AddComponent<Camera>();
        camera.AddComponent<MotionBlur>();
        camera.AddComponent<BloomOptimized>().enabled = false;
        view.target = game.player.gameObject;
        view.cameraBoxCloseup = Viewpoint("CamCloseup", new Vector3(0, 2, 10), 15, 0);
        view.cameraBoxLong = Viewpoint("CamLong", new Vector3(0, 8, 6), 35, 0);
        view.cameraBoxOrthoOne = Viewpoint("CamOrthoOne", new Vector3(12, 10, 14.5f), 45, -90);
        view.cameraBoxOrthoTwo = Viewpoint("CamOrthoTwo", new Vector3(0, 20, 14.5f), 90, 0);
        game.camScript = view;

        // Both cars reach the robot's path about 2.5 s after the level starts: a crossing begun
        // at once passes, one begun a second or two later is hit.
        Car(0, -24, 14, false);
        Car(1, 29, 15.1f, true);
        Obj("Fireworks", null, 0, 5, 18).AddComponent<ParticleSystem>();
        Obj("EventSystemChecker").AddComponent<EventSystemChecker>();
    }

    /// <summary>A short run before the finish line at z 16.2.</summary>
    static CharScript Robot(GameScript game)
    {
        // Starts at z 13, 3.2 short of the finish at z 16.2, as a kinematic body with a trigger
        // box 1 wide, 2 high and 0.6 deep.
        GameObject body = Obj("Robot", null, 0, 1, 13);
        body.AddComponent<Rigidbody>().isKinematic = true;
        BoxCollider box = body.AddComponent<BoxCollider>();
        (box.isTrigger, box.size) = (true, new Vector3(1, 2, 0.6f));
        body.AddComponent<AudioSource>().clip = Crash;
        CharScript robot = body.AddComponent<CharScript>();
        robot.mainGameScript = game;
        // Limbs are children placed relative to the body at y 1: legs at -0.7 have their centres
        // at world y 0.3, and arms at 0.4 sit at 1.4. Each limb gets its own Rigidbody.
        robot.lowerTorso = Limb(body, "LowerTorso", 0, -0.3f);
        robot.upperTorso = Limb(body, "UpperTorso", 0, 0.4f);
        robot.leftArm = Limb(body, "LeftArm", -0.4f, 0.4f);
        robot.rightArm = Limb(body, "RightArm", 0.4f, 0.4f);
        robot.leftLeg = Limb(body, "LeftLeg", -0.2f, -0.7f);
        robot.rightLeg = Limb(body, "RightLeg", 0.2f, -0.7f);
        robot.handLeftJoint = robot.leftArm.AddComponent<HingeJoint>();
        robot.handRightJoint = robot.rightArm.AddComponent<HingeJoint>();
        robot.LegLeftJoint = robot.leftLeg.AddComponent<HingeJoint>();
        robot.LegRightJoint = robot.rightLeg.AddComponent<HingeJoint>();
        robot.hitParticles = Add<ParticleSystem>(body, "HitParticles");
        robot.BlastParticles = Add<ParticleSystem>(body, "BlastParticles");
        return robot;
    }

    static GameObject Limb(GameObject body, string name, float x, float y)
    {
        GameObject limb = Obj(name, body, x, y);
        limb.AddComponent<Rigidbody>();
        limb.AddComponent<BoxCollider>().size = new Vector3(0.2f, 0.5f, 0.2f);
        return limb;
    }

    static GameObject Viewpoint(string name, Vector3 position, float pitch, float yaw)
    {
        GameObject box = Obj(name);
        (box.transform.position, box.transform.rotation) = (position, Quaternion.Euler(pitch, yaw, 0));
        return box;
    }

    static void Car(int lane, float x, float z, bool goingLeft)
    {
        // Car0 has goingLeftOrRight false and starts at x -24; Car1 has it true and starts at x
        // 29. They run on z 14 and 15.1, between the robot at z 13 and the finish at 16.2, each
        // with a 3 by 1 by 1 trigger box.
        GameObject car = Obj("Car" + lane, null, x, 0.5f, z);
        car.AddComponent<Rigidbody>().isKinematic = true;
        BoxCollider box = car.AddComponent<BoxCollider>();
        (box.isTrigger, box.size) = (true, new Vector3(3, 1, 1));
        CarScript script = car.AddComponent<CarScript>();
        (script.laneId, script.goingLeftOrRight) = (lane, goingLeft);
    }
}
