using EngineHost;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects as they stand in the Unity editor, with blank named clips and
/// textures for the art. What the code shows starts hidden; what it only hides starts shown.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Minutes and seconds per level, with row 0 as level 1: { 1, 30 } is 1:30. The tests expect a
    /// time revive to restore these values.
    /// </summary>
    public static readonly float[,] LevelTimes = { { 1, 30 }, { 1, 30 }, { 2, 0 }, { 2, 0 }, { 2, 30 }, { 3, 0 }, { 3, 30 }, { 4, 0 }, { 4, 30 }, { 5, 0 } };

    public static void Register()
    {
        Engine.RegisterScene("Main_Menu", MainMenu);
        Engine.RegisterScene("Level_Selection", LevelSelectionScene);
        Engine.RegisterScene("Gameplay", Gameplay);
    }

    static GameObject Make(string name, bool active = true, GameObject parent = null)
    {
        GameObject go = new GameObject(name);
        // A null parent leaves the object at the scene root.
        go.transform.SetParent(parent?.transform);
        go.SetActive(active);
        return go;
    }

    static T Make<T>(string name, bool active = true, GameObject parent = null) where T : Component
    {
        return Make(name, active, parent).AddComponent<T>();
    }

    static GameObject[] MakeAll(string name, int count)
    {
        GameObject[] all = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            // Names count from 1 ("Level1" to "Level10"), and every object starts inactive.
            all[i] = Make(name + (i + 1), false);
        }
        return all;
    }

    static Image Bar(string name, GameObject parent)
    {
        Image bar = Make<Image>(name, true, parent);
        // Bars start empty; the tests read how far loading has filled them.
        bar.fillAmount = 0;
        return bar;
    }

    /// <summary>
    /// Every scene holds the SDK objects; SDKManager's own Awake destroys the later copies.
    /// </summary>
    static void Sdk()
    {
        Make<SDKManager>("SDKManager");
        Make<S_Rewardedvideo>("S_Rewardedvideo");
    }

    static void MainMenu()
    {
        Sdk();
        MainMenuScript menu = Make<MainMenuScript>("MainMenu");
        menu.gameObject.AddComponent<AudioSource>();
        menu.buttonsound = new AudioClip { name = "ButtonSound" };
        menu.Rate_us = Make("Rate_us");
        menu.PrivacyDialogue = Make("PrivacyDialogue");
        menu.Load_Image = Make("Load_Image", false);
        // A child of Load_Image, so it shows only once Load_Image is activated.
        menu.LoadingLine = Bar("LoadingLine", menu.Load_Image);
        menu.Rateus = Make("Rateus");
        menu.HintPanel = Make("HintPanel", false);
        menu.panel = Make("panel");
        menu.BackgroundImage = Make("BackgroundImage", false);
        menu.Contact = Make("Contact", false);
        menu.back = Make("back");
        menu.back_1 = Make("back_1", false);
        menu.back_2 = Make("back_2", false);
    }

    static void LevelSelectionScene()
    {
        Sdk();
        GameObject camera = Make("Main Camera");
        // The tag lets Camera.main find this camera; the selection tests read played sounds from
        // its AudioSource.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>();
        LevelSelection selection = Make<LevelSelection>("LevelSelection");
        selection.gameObject.AddComponent<AudioSource>();
        selection.butsound = new AudioClip { name = "ButtonSound" };
        selection.Level = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            GameObject level = Make("Level" + (i + 1));
            level.AddComponent<Image>();
            // The tests rely on this child order: Number is 0, Stars is 1 and Lock is 2. Marker is
            // the Lock's first child and starts hidden.
            Make("Number", true, level);
            Make("Stars", true, level);
            Make("Marker", false, Make("Lock", true, level));
            selection.Level[i] = level;
        }
        selection.levelunlockButton = Make<Button>("UnlockButton");
        selection.Loading = Make("Loading", false);
        selection.LoadingLine = Bar("LoadingLine", selection.Loading);
        selection.HandAnim = new[] { Make("HandAnim1", false), Make("HandAnim2", false) };
        selection.NoVideoDialouges = Make("NoVideoDialouges");
    }

    static void Gameplay()
    {
        Sdk();
        LevelManage lm = Make<LevelManage>("LevelManage");
        lm.gameObject.AddComponent<AudioSource>();
        lm.Buttonsound = new AudioClip { name = "ButtonSound" };
        lm.planesound = new AudioClip { name = "PlaneSound" };
        lm.CrashPlaneSound = new AudioClip { name = "CrashPlaneSound" };
        lm.Canvas = Make("Canvas", false);
        lm.HealthReviveBar = Bar("HealthReviveBar", lm.Canvas);
        lm.TimerReviveHealthBar = Bar("TimerReviveHealthBar", lm.Canvas);
        lm.messageText = Make<Text>("MessageText", true, lm.Canvas);
        lm.message2Text = Make<Text>("Message2Text", true, lm.Canvas);
        lm.RewardedTimerVideoDialogue = Make("RewardedTimerVideoDialogue", false);
        lm.RewardedHealthVideoDialogue = Make("RewardedHealthVideoDialogue", false);
        lm.NoVideoAvailableDialogue = Make("NoVideoAvailableDialogue");
        // Each gets an Animation so that the clips it plays are recorded.
        lm.ObjectiveShow = Make<Animation>("ObjectiveShow", false).gameObject;
        lm.ObjectiveHide_Btn = Make<Animation>("ObjectiveHide_Btn", false).gameObject;
        lm.fadeout = Make<Animation>("fadeout", false).gameObject;
        lm.UI_Hide = Make("UI_Hide", false);
        lm.LevelCompleteDialouge = Make("LevelCompleteDialouge", false);
        lm.Pause_Dialouge_Box = Make("Pause_Dialouge_Box", false);
        lm.Rate_us_Dialouge = Make("Rate_us_Dialouge", false);
        lm.LoadingImg = Make("LoadingImg", false);
        lm.Level_Field = Make("Level_Field", false);

        lm.CompleteCutScene_On_Off = MakeAll("CutScene", 10);
        GameObject[] cams = MakeAll("Cutscene_Cam", 10);
        foreach (GameObject cam in cams)
        {
            // Only the seventh camera's AudioSource starts enabled.
            cam.AddComponent<AudioSource>().enabled = cam == cams[6];
        }
        lm.L1_cutscene_Cam = cams[0];
        lm.L2_cutscene_Cam = cams[1];
        lm.L3_cutscene_Cam = cams[2];
        lm.L4_cutscene_Cam = cams[3];
        lm.L5_cutscene_Cam = cams[4];
        lm.L6_cutscene_Cam = cams[5];
        lm.L7_cutscene_Cam = cams[6];
        lm.L8_cutscene_Cam = cams[7];
        lm.L9_cutscene_Cam = cams[8];
        lm.L10_cutscene_Cam = cams[9];
        lm.L7_PlaneCam = Make<AudioSource>("L7_PlaneCam", false).gameObject;
        lm.L1_Crash = Make("L1_Crash", false);
        // Level 1's fires, named L1_Fire1 and L1_Fire2.
        lm.cutscene_Fire = MakeAll("L1_Fire", 2);
        lm.L2_Crash = Make("L2_Crash", false);
        lm.L2_cutscene_Fire = MakeAll("L2_Fire", 2);
        lm.L2_accidentView = Make("L2_accidentView", false);
        lm.L3_PoliceBreakCar = Make("L3_PoliceBreakCar", false);
        lm.policeCar_cutscene = Make("policeCar_cutscene", false);
        lm.L3_cutscene_Fire = MakeAll("L3_Fire", 2);
        lm.L4_acidentCrash = Make("L4_acidentCrash", false);
        lm.L4_cutscene_Fire = MakeAll("L4_Fire", 3);
        lm.L5_Bus = Make("L5_Bus", false);
        lm.L7_cutscene_Fire = MakeAll("L7_Fire", 3);
        lm.L10_AccidentCrash = Make("L10_AccidentCrash", false);

        lm.Levels = MakeAll("Level", 10);
        lm.Level_Start_Point = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            // The tag lets the tests check that exactly one level is active after handover.
            lm.Levels[i].tag = "LevelL";
            Timer timer = lm.Levels[i].AddComponent<Timer>();
            timer.TimerText = Make<Text>("TimerText" + (i + 1));
            timer.Minutes = LevelTimes[i, 0];
            timer.Seconds = LevelTimes[i, 1];
            // All ten timers open the same time-up dialog.
            timer.TimesUpDialog = lm.RewardedTimerVideoDialogue;
            lm.Level_Start_Point[i] = Make("StartPoint" + (i + 1));
            // Each level gets its own start point. Level 1 is at (100, 0, 0) facing 0°, and level
            // 10 is at (1000, 0, 450) facing 270°.
            lm.Level_Start_Point[i].transform.position = new Vector3(100 * (i + 1), 0, 50 * i);
            lm.Level_Start_Point[i].transform.rotation = Quaternion.Euler(0, 30 * i, 0);
        }

        // The tests read its two light children by index 0 and 1.
        lm.AmbulanceSoundon = Make<PoliceLights>("AmbulanceSoundon").gameObject;
        Make("Light1", true, lm.AmbulanceSoundon);
        Make("Light2", true, lm.AmbulanceSoundon);
        Ambulance ambulance = Make<Ambulance>("Ambulance");
        ambulance.HealthBar = Make<Image>("HealthBar");
        Make<SteeringWheel>("SteeringWheel", true, ambulance.gameObject);
        lm.Ambulance = ambulance.gameObject;
        // Starts inactive; SoundManager switches its AudioSource on and off.
        lm.Rcccam = Make<RCC_Camera>("Rcccam", false).gameObject;
        lm.Rcccam.AddComponent<AudioSource>();

        SteacherWithHelper steacher = Make<SteacherWithHelper>("Steacher", false);
        steacher.gameObject.AddComponent<Animator>();
        // Set here so IK applies as soon as this object is active.
        steacher.ikActive = true;
        steacher.rightHandObj = Make("RightHandTarget").transform;
        steacher.leftHandObj = Make("LeftHandTarget").transform;
        steacher.lookObj = Make("LookTarget").transform;
        lm.Steacher = steacher.gameObject;

        lm.gamObject = Make("Character");
        // There are two renderers, so the chosen texture must reach every child renderer.
        Make<MeshRenderer>("Body", true, lm.gamObject);
        Make<MeshRenderer>("Head", true, lm.gamObject);
        // Order matters: the tests store Color 2 and expect Yellow.
        lm.textures = new[] { new Texture { name = "Red" }, new Texture { name = "Blue" }, new Texture { name = "Yellow" } };

        SoundManager sound = Make<SoundManager>("SoundManager");
        sound.RccCam = lm.Rcccam;
        sound.Horn = Make<AudioSource>("Horn").gameObject;
        sound.hornsound = new AudioClip { name = "HornSound" };
    }
}
