/*
 * Runs one gameplay scene for levels 1 to 10. Awake reads the saved color and level number from
 * PlayerPrefs, retextures the character, and starts that level's cutscene as a chain of Invoke
 * timers. The chain ends in a CamChange method that hands the camera to the ambulance at the
 * level's start point. Level n uses index n-1 in Levels, Level_Start_Point and
 * CompleteCutScene_On_Off. Public handlers wired to the UI then pause and resume through
 * Time.timeScale, toggle the objective panel, record unlocks, run the rewarded-video revive
 * dialogs and the failure screen, and move between levels by reloading scenes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelManage : MonoBehaviour
{
    /// <summary>
    /// Toggle state for AmbSoundOn. It starts at 0, which makes the next call turn the lights off;
    /// 1 makes the next call turn them back on.
    /// </summary>
    int value;
    public Image HealthReviveBar;
    public Image TimerReviveHealthBar;
    public GameObject Canvas;
    public GameObject RewardedTimerVideoDialogue;
    public GameObject RewardedHealthVideoDialogue;
    public GameObject NoVideoAvailableDialogue;
    //CutScene Objects ON_OFF
    public GameObject[] CompleteCutScene_On_Off;
    //L1_cutscene
    public GameObject L1_cutscene_Cam;
    public GameObject L1_Crash;
    /// <summary>
    /// L1_cutscene_Fire_Delay turns on indexes 0 and 1, so this needs at least two entries. The
    /// level 2 and level 3 fire arrays also need two, and the level 4 and level 7 arrays need
    /// three.
    /// </summary>
    public GameObject[] cutscene_Fire;
    //L2_cutscene
    public GameObject L2_cutscene_Cam;
    public GameObject L2_Crash;
    public GameObject[] L2_cutscene_Fire;
    public GameObject L2_accidentView;
    //L3_cutscene
    public GameObject L3_cutscene_Cam;
    public GameObject L3_PoliceBreakCar;
    public GameObject policeCar_cutscene;
    public GameObject[] L3_cutscene_Fire;
    //L4_cutscene
    public GameObject L4_cutscene_Cam;
    public GameObject L4_acidentCrash;
    public GameObject[] L4_cutscene_Fire;
    //L5_cutscene
    public GameObject L5_cutscene_Cam;
    public GameObject L5_Bus;
    //L6_cutscene
    public GameObject L6_cutscene_Cam;
    //L7_cutscene
    public GameObject L7_cutscene_Cam;
    public GameObject L7_PlaneCam;
    public GameObject[] L7_cutscene_Fire;
    //L8_cutscene
    public GameObject L8_cutscene_Cam;
    //L9_cutscene
    public GameObject L9_cutscene_Cam;
    //L10_cutscene
    public GameObject L10_cutscene_Cam;
    public GameObject L10_AccidentCrash;

    public GameObject AmbulanceSoundon;
    //Messages
    public Text messageText;
    public Text message2Text;
    //Objectives
    public GameObject ObjectiveShow;
    public GameObject ObjectiveHide_Btn;
    public GameObject Steacher;
    /// <summary>
    /// Indexed by level number minus one, so it needs ten entries. Each CamChange method activates
    /// only its own entry.
    /// </summary>
    public GameObject[] Levels;
    /// <summary>
    /// Uses the same indexing as Levels. When a cutscene ends, the ambulance is moved onto this
    /// entry's position and rotation.
    /// </summary>
    public GameObject[] Level_Start_Point;
    public GameObject Ambulance;
    public GameObject UI_Hide;
    public GameObject fadeout;
    public GameObject LevelCompleteDialouge;
    /// <summary>
    /// The follow camera stays off during a cutscene. Each CamChange method turns it on and sets
    /// its RCC_Camera target to the ambulance.
    /// </summary>
    public GameObject Rcccam;
    public GameObject Pause_Dialouge_Box;
    public GameObject Rate_us_Dialouge;
    public AudioClip Buttonsound;
    public AudioClip planesound;
    public AudioClip CrashPlaneSound;
    public GameObject LoadingImg;
    public GameObject Level_Field;
    /// <summary>
    /// Found in Start and used only by SoundDelay.
    /// </summary>
    SoundManager sm;
    /// <summary>
    /// Level number read in Awake. It picks the cutscene, the unlock value and the rate-dialog case
    /// in onComplete, and the refilled time in AfterTimerWatchVideo.
    /// </summary>
    int uservalue;

    // color Manager
    public GameObject gamObject;        // characterObject
    MeshRenderer[] meshes;
    /// <summary>
    /// Indexed by the saved Color value, so it needs an entry for every value that can be stored.
    /// </summary>
    public Texture[] textures;
    /// <summary>
    /// Awake schedules this 3 s into the scene, 1.5 s before the fire and crash objects appear. It
    /// enables the AudioSource on the level 1 cutscene camera.
    /// </summary>
    void L1_Cut_scene_crashSound()
    {
        L1_cutscene_Cam.GetComponent<AudioSource>().enabled = true;

    }
    /// <summary>
    /// Shows the fire and crash objects, starts the fade animation and schedules the handoff 4 s
    /// later, so the player gets control about 8.5 s after the scene loads. Invoke finds its target
    /// by name, so renaming a method without updating its string makes that call fail at run time.
    /// </summary>
    void L1_cutscene_Fire_Delay()
    {
        cutscene_Fire[0].SetActive(true);
        cutscene_Fire[1].SetActive(true);
        L1_Crash.SetActive(true);
        Invoke("L1_CutScene_CamChange", 4.0f);
        fadeout.SetActive(true);
        fadeout.GetComponent<Animation>().Play("Fadeout");
    }
    /// <summary>
    /// Ends the cutscene in this order: it swaps the cutscene camera for the follow camera, shows
    /// the UI and briefing text, moves the ambulance to start point 0, retargets the camera,
    /// activates level 0, and hides the cutscene group and the fade. The other levels' CamChange
    /// methods follow the same steps with their own index.
    /// </summary>
    void L1_CutScene_CamChange()
    {
        L1_cutscene_Cam.SetActive(false);
        Rcccam.SetActive(true);
        Canvas.SetActive(true);
        ObjectiveHide_Btn.SetActive(true);

        messageText.text = "一辆红色轿车被一辆轿车撞了。去救人们吧。";
        message2Text.text = "一辆红色轿车被一辆轿车撞了。去救人们吧。";
        Ambulance.transform.position = Level_Start_Point[0].transform.position;
        Ambulance.transform.rotation = Level_Start_Point[0].transform.rotation;
        Rcccam.GetComponent<RCC_Camera>().playerCar = Ambulance.transform;
        Levels[0].SetActive(true);
        CompleteCutScene_On_Off[0].SetActive(false);
        fadeout.SetActive(false);

    }
    //...........................................L2......................................//
    void L2_Cut_scene_crashSound()
    {
        L2_cutscene_Cam.GetComponent<AudioSource>().enabled = true;

    }
    /// <summary>
    /// Level 2 hands over 2 s after the fire instead of 4. The timeline is crash sound at 3 s, fire
    /// at 4.5 s and control at 6.5 s.
    /// </summary>
    void L2_cutscene_Fire_Delay()
    {
        L2_cutscene_Fire[0].SetActive(true);
        L2_cutscene_Fire[1].SetActive(true);
        L2_Crash.SetActive(true);
        Invoke("L2_CutScene_CamChange", 2.0f);
    }
    void L2_CutScene_CamChange()
    {
        L2_cutscene_Cam.SetActive(false);
        Rcccam.SetActive(true);
        Canvas.SetActive(true);

        messageText.text = "一辆红色汽车在第五大街被掀翻了。据报道有人员受伤。";
        message2Text.text = "一辆红色汽车在第五大街被掀翻了。据报道有人员受伤。";
        Ambulance.transform.position = Level_Start_Point[1].transform.position;
        Ambulance.transform.rotation = Level_Start_Point[1].transform.rotation;
        Rcccam.GetComponent<RCC_Camera>().playerCar = Ambulance.transform;
        Levels[1].SetActive(true);
        ObjectiveHide_Btn.SetActive(true);
        CompleteCutScene_On_Off[1].SetActive(false);
        fadeout.SetActive(false);

    }
    //...........................................L3.......................................//
    void L3_Cut_scene_crashSound()
    {
        L3_cutscene_Cam.GetComponent<AudioSource>().enabled = true;

    }
    /// <summary>
    /// Swaps the intact police car for the wrecked one before lighting the fires.
    /// L3_CutScene_CamChange hides the wreck again, so it is visible only during the cutscene. From
    /// scene load: sound at 3 s, this step at 5 s, control at 9 s.
    /// </summary>
    void L3_cutscene_Fire_Delay()
    {
        policeCar_cutscene.SetActive(false);
        L3_PoliceBreakCar.SetActive(true);
        L3_cutscene_Fire[0].SetActive(true);
        L3_cutscene_Fire[1].SetActive(true);
        Invoke("L3_CutScene_CamChange", 4.0f);
        fadeout.SetActive(true);
        fadeout.GetComponent<Animation>().Play("Fadeout");
    }
    void L3_CutScene_CamChange()
    {
        L3_cutscene_Cam.SetActive(false);
        Rcccam.SetActive(true);
        Canvas.SetActive(true);
        ObjectiveHide_Btn.SetActive(true);
        messageText.text = "一辆警车被这棵树撞了。去救那个警官吧。";
        message2Text.text = "一辆警车被这棵树撞了。去救那个警官吧。";
        Ambulance.transform.position = Level_Start_Point[2].transform.position;
        Ambulance.transform.rotation = Level_Start_Point[2].transform.rotation;
        Rcccam.GetComponent<RCC_Camera>().playerCar = Ambulance.transform;
        Levels[2].SetActive(true);
        CompleteCutScene_On_Off[2].SetActive(false);
        L3_PoliceBreakCar.SetActive(false);
        fadeout.SetActive(false);
    }
    //...........................................L4.......................................//
    void L4_Cut_scene_crashSound()
    {
        L4_cutscene_Cam.GetComponent<AudioSource>().enabled = true;

    }
    /// <summary>
    /// Level 4 runs quicker than the others: crash sound at 2 s, fire and crash objects at 3.5 s,
    /// control at 7.5 s.
    /// </summary>
    void L4_cutscene_Fire_Delay()
    {
        L4_cutscene_Fire[0].SetActive(true);
        L4_cutscene_Fire[1].SetActive(true);
        L4_cutscene_Fire[2].SetActive(true);
        Invoke("L4_CutScene_CamChange", 4.0f);
        L4_acidentCrash.SetActive(true);
    }
    void L4_CutScene_CamChange()
    {
        L4_cutscene_Cam.SetActive(false);
        Rcccam.SetActive(true);
        Canvas.SetActive(true);
        ObjectiveHide_Btn.SetActive(true);
        messageText.text = "一辆黄色出租车在市区被一辆轿车撞了。据报道有人员受伤。";
        message2Text.text = "一辆黄色出租车在市区被一辆轿车撞了。据报道有人员受伤。";
        Ambulance.transform.position = Level_Start_Point[3].transform.position;
        Ambulance.transform.rotation = Level_Start_Point[3].transform.rotation;
        Rcccam.GetComponent<RCC_Camera>().playerCar = Ambulance.transform;
        Levels[3].SetActive(true);
        CompleteCutScene_On_Off[3].SetActive(false);
        fadeout.SetActive(false);
    }
    //...........................................L5.......................................//
    void L5_cutscene_Fire_Delay()
    {
        fadeout.SetActive(true);
        fadeout.GetComponent<Animation>().Play("Fadeout");
        Invoke("L5_CutScene_CamChange", 4.0f);

    }
    void L5_CutScene_CamChange()
    {
        L5_cutscene_Cam.SetActive(false);
        Rcccam.SetActive(true);
        Canvas.SetActive(true);
        ObjectiveHide_Btn.SetActive(true);
        messageText.text = "客车在越野车上翻转。去救乘客吧。";
        message2Text.text = "客车在越野车上翻转。去救乘客吧。";
        Ambulance.transform.position = Level_Start_Point[4].transform.position;
        Ambulance.transform.rotation = Level_Start_Point[4].transform.rotation;
        Rcccam.GetComponent<RCC_Camera>().playerCar = Ambulance.transform;
        Levels[4].SetActive(true);
        // Hides the bus that Awake showed for the cutscene once play begins.
        L5_Bus.SetActive(false);
        CompleteCutScene_On_Off[4].SetActive(false);
        fadeout.SetActive(false);
    }
    //...........................................L6.......................................//
    void L6_Cut_scene_crashSound()
    {
        L6_cutscene_Cam.GetComponent<AudioSource>().enabled = true;

    }
    /// <summary>
    /// Awake schedules this and L6_Cut_scene_crashSound both at 5 s, so the sound and the fade
    /// start together and control arrives at 9 s.
    /// </summary>
    void L6_cutscene_Fire_Delay()
    {
        Invoke("L6_CutScene_CamChange", 4.0f);
        fadeout.SetActive(true);
        fadeout.GetComponent<Animation>().Play("Fadeout");
    }
    void L6_CutScene_CamChange()
    {
        L6_cutscene_Cam.SetActive(false);
        Rcccam.SetActive(true);
        Canvas.SetActive(true);
        ObjectiveHide_Btn.SetActive(true);
        messageText.text = "多辆车在越野车上翻车。去拯救这些人吧。";
        message2Text.text = "多辆车在越野车上翻车。去拯救这些人吧。";
        // Levels 6, 8 and 10 also turn on Steacher when play starts; the other levels leave it as
        // the scene set it.
        Steacher.SetActive(true);
        Ambulance.transform.position = Level_Start_Point[5].transform.position;
        Ambulance.transform.rotation = Level_Start_Point[5].transform.rotation;
        Rcccam.GetComponent<RCC_Camera>().playerCar = Ambulance.transform;
        Levels[5].SetActive(true);
        CompleteCutScene_On_Off[5].SetActive(false);
        fadeout.SetActive(false);
    }
    //...........................................L7.......................................//
    void L7_Cut_scene_crashSound()
    {
        // Unlike the other crash-sound methods, this reuses the one AudioSource. It swaps in the
        // crash clip and restarts playback, which cuts off the plane sound that PlanCamOff
        // started.
        L7_cutscene_Cam.GetComponent<AudioSource>().clip = CrashPlaneSound;
        L7_cutscene_Cam.GetComponent<AudioSource>().Play();
    }
    /// <summary>
    /// Second stage of level 7, run 2 s after Awake. It moves from the plane camera to the cutscene
    /// camera, restarts the plane sound there and lights three fires. From scene load: crash sound
    /// at 10 s, fade at 11 s, control at 15 s.
    /// </summary>
    void PlanCamOff()
    {
        L7_cutscene_Cam.GetComponent<AudioSource>().clip = planesound;
        L7_cutscene_Cam.GetComponent<AudioSource>().Play();
        L7_PlaneCam.SetActive(false);
        L7_cutscene_Cam.SetActive(true);
        L7_cutscene_Fire[0].SetActive(true);
        L7_cutscene_Fire[1].SetActive(true);
        L7_cutscene_Fire[2].SetActive(true);
        Invoke("L7_Cut_scene_crashSound", 8.0f);
        Invoke("L7_cutscene_Fire_Delay", 9.0f);
    }
    void L7_cutscene_Fire_Delay()
    {
        Invoke("L7_CutScene_CamChange", 4.0f);
        fadeout.SetActive(true);
        fadeout.GetComponent<Animation>().Play("Fadeout");
    }
    void L7_CutScene_CamChange()
    {
        L7_cutscene_Cam.SetActive(false);
        Rcccam.SetActive(true);
        Canvas.SetActive(true);
        ObjectiveHide_Btn.SetActive(true);
        messageText.text = "一架飞机在山顶上坠毁。去救乘客吧。";
        message2Text.text = "一架飞机在山顶上坠毁。去救乘客吧。";
        Ambulance.transform.position = Level_Start_Point[6].transform.position;
        Ambulance.transform.rotation = Level_Start_Point[6].transform.rotation;
        Rcccam.GetComponent<RCC_Camera>().playerCar = Ambulance.transform;
        Levels[6].SetActive(true);
        CompleteCutScene_On_Off[6].SetActive(false);
        fadeout.SetActive(false);
    }
    //...........................................L8.......................................//
    void L8_cutscene_Fire_Delay()
    {
        Invoke("L8_CutScene_CamChange", 4.0f);
    }
    void L8_CutScene_CamChange()
    {
        L8_cutscene_Cam.SetActive(false);
        Rcccam.SetActive(true);
        Canvas.SetActive(true);
        ObjectiveHide_Btn.SetActive(true);
        messageText.text = "一辆警车在山区失去了控制。去救军官们吧。";
        message2Text.text = "一辆警车在山区失去了控制。去救军官们吧。";
        Steacher.SetActive(true);
        Ambulance.transform.position = Level_Start_Point[7].transform.position;
        Ambulance.transform.rotation = Level_Start_Point[7].transform.rotation;
        Rcccam.GetComponent<RCC_Camera>().playerCar = Ambulance.transform;
        Levels[7].SetActive(true);
        CompleteCutScene_On_Off[7].SetActive(false);
    }
    //...........................................L9.......................................//
    void L9_cutscene_Fire_Delay()
    {
        Invoke("L9_CutScene_CamChange", 4.0f);
    }
    void L9_CutScene_CamChange()
    {
        L9_cutscene_Cam.SetActive(false);
        Rcccam.SetActive(true);
        Canvas.SetActive(true);
        ObjectiveHide_Btn.SetActive(true);
        messageText.text = "两辆车在山顶的地下通道里相撞。去拯救这些人吧。";
        message2Text.text = "两辆车在山顶的地下通道里相撞。去拯救这些人吧。";
        Ambulance.transform.position = Level_Start_Point[8].transform.position;
        Ambulance.transform.rotation = Level_Start_Point[8].transform.rotation;
        Rcccam.GetComponent<RCC_Camera>().playerCar = Ambulance.transform;
        Levels[8].SetActive(true);
        CompleteCutScene_On_Off[8].SetActive(false);
    }
    //.......................................L10..........................................//
    void L10_Cut_scene_crashSound()
    {
        L10_cutscene_Cam.GetComponent<AudioSource>().enabled = true;

    }
    /// <summary>
    /// The crash object appears at 8 s, 2 s after the crash sound at 6 s, and control follows at 12
    /// s.
    /// </summary>
    void L10_cutscene_Fire_Delay()
    {
        L10_AccidentCrash.SetActive(true);
        Invoke("L10_CutScene_CamChange", 4.0f);
    }
    void L10_CutScene_CamChange()
    {
        L10_cutscene_Cam.SetActive(false);
        Rcccam.SetActive(true);
        Canvas.SetActive(true);
        ObjectiveHide_Btn.SetActive(true);
        messageText.text = "一辆汽车在高速公路上相撞。据报道有多人受伤。";
        message2Text.text = "一辆汽车在高速公路上相撞。据报道有多人受伤。";
        Steacher.SetActive(true);
        Ambulance.transform.position = Level_Start_Point[9].transform.position;
        Ambulance.transform.rotation = Level_Start_Point[9].transform.rotation;
        Rcccam.GetComponent<RCC_Camera>().playerCar = Ambulance.transform;
        Levels[9].SetActive(true);
        CompleteCutScene_On_Off[9].SetActive(false);
    }


    /// <summary>
    /// Runs before Start, so the cutscene and its timers are set up as soon as the scene loads.
    /// PlayerPrefs.GetInt returns 0 for a missing key, so with no saved color the first texture is
    /// used.
    /// </summary>
    void Awake()
    {

        //Script implementation
        int selectedColor = PlayerPrefs.GetInt("Color");
        // Reading .material gives each renderer its own material instance. Changing mainTexture
        // here therefore leaves the shared material asset unchanged.
        meshes = gamObject.GetComponentsInChildren<MeshRenderer>();
        foreach (MeshRenderer m in meshes)
            m.material.mainTexture = textures[selectedColor];

        //Cutscene Play
        uservalue = PlayerPrefs.GetInt("LevelNo");
        // Each branch turns on one level's cutscene group and camera and schedules its steps.
        // Values outside 1 to 10, including 0 when no level was saved, start no cutscene and leave
        // the cameras and levels as the scene has them.
        if (uservalue == 1)
        {
            CompleteCutScene_On_Off[0].SetActive(true);
            L1_cutscene_Cam.SetActive(true);
            Invoke("L1_Cut_scene_crashSound", 3.0f);
            Invoke("L1_cutscene_Fire_Delay", 4.5f);
        }
        //.........................L2...............................//
        if (uservalue == 2)
        {
            CompleteCutScene_On_Off[1].SetActive(true);
            L2_cutscene_Cam.SetActive(true);
            Invoke("L2_Cut_scene_crashSound", 3.0f);
            Invoke("L2_cutscene_Fire_Delay", 4.5f);
        }
        //.........................L3...............................//
        if (uservalue == 3)
        {
            // Shows the intact police car, which L3_cutscene_Fire_Delay later replaces with the
            // wreck.
            policeCar_cutscene.SetActive(true);
            CompleteCutScene_On_Off[2].SetActive(true);
            L3_cutscene_Cam.SetActive(true);
            Invoke("L3_Cut_scene_crashSound", 3.0f);
            Invoke("L3_cutscene_Fire_Delay", 5.0f);
        }
        //.........................L4...............................//
        if (uservalue == 4)
        {
            CompleteCutScene_On_Off[3].SetActive(true);
            L4_cutscene_Cam.SetActive(true);
            Invoke("L4_Cut_scene_crashSound", 2.0f);
            Invoke("L4_cutscene_Fire_Delay", 3.5f);
        }
        //.........................L5...............................//
        if (uservalue == 5)
        {
            L5_Bus.SetActive(true);
            CompleteCutScene_On_Off[4].SetActive(true);
            L5_cutscene_Cam.SetActive(true);
            Invoke("L5_cutscene_Fire_Delay", 9.0f);

        }
        //.........................L6...............................//
        if (uservalue == 6)
        {
            CompleteCutScene_On_Off[5].SetActive(true);
            L6_cutscene_Cam.SetActive(true);
            Invoke("L6_Cut_scene_crashSound", 5.0f);
            Invoke("L6_cutscene_Fire_Delay", 5.0f);

        }
        //.........................L7...............................//
        if (uservalue == 7)
        {
            CompleteCutScene_On_Off[6].SetActive(true);
            // Level 7 starts on a separate plane camera that plays the plane sound until
            // PlanCamOff switches cameras 2 s later.
            L7_PlaneCam.SetActive(true);
            L7_PlaneCam.GetComponent<AudioSource>().clip = planesound;
            L7_PlaneCam.GetComponent<AudioSource>().Play();
            Invoke("PlanCamOff", 2.0f);
        }
        //.........................L8...............................//
        if (uservalue == 8)
        {
            CompleteCutScene_On_Off[7].SetActive(true);
            L8_cutscene_Cam.SetActive(true);
            Invoke("L8_cutscene_Fire_Delay", 10.0f);
        }
        //.........................L9...............................//
        if (uservalue == 9)
        {
            CompleteCutScene_On_Off[8].SetActive(true);
            L9_cutscene_Cam.SetActive(true);
            Invoke("L9_cutscene_Fire_Delay", 8.0f);
        }

        //.........................L10...............................//
        if (uservalue == 10)
        {
            CompleteCutScene_On_Off[9].SetActive(true);
            L10_cutscene_Cam.SetActive(true);
            Invoke("L10_Cut_scene_crashSound", 6.0f);
            Invoke("L10_cutscene_Fire_Delay", 8.0f);
        }
    }

    /// <summary>
    /// Found in Start; AfterHealthWatchVideo refills its HealthBar.
    /// </summary>
    Ambulance vc;
    Timer tc;
    /// <summary>
    /// Time.timeScale is global and survives scene loads. Setting it to 1 here undoes a freeze
    /// carried over when Restart or Next reload the scene while the scale is 0.
    /// </summary>
    void Start()
    {
        vc = FindObjectOfType<Ambulance>();
        sm = FindObjectOfType<SoundManager>();
        Time.timeScale = 1;
        tc = FindObjectOfType<Timer>();
    }
    /// <summary>
    /// The pause dialog appears at once, but the game keeps running for 1.5 s before PauseDelay
    /// freezes it. The Invoke can fire because the scale is still 1 at this point.
    /// </summary>
    public void Pause()
    {
        SDKManager.GetInstance().RequestAd(AdType.ShowInterstitialAd);
        gameObject.GetComponent<AudioSource>().PlayOneShot(Buttonsound);
        Pause_Dialouge_Box.SetActive(true);

        Invoke("PauseDelay", 1.5f);
    }
    void PauseDelay()
    {
        // Switches the police lights off before freezing; Resume turns them back on.
        AmbulanceSoundon.gameObject.GetComponent<PoliceLights>().activeLight = false;
        Time.timeScale = 0f;
    }
    /// <summary>
    /// Plays the show animation on both objective objects, then after 2 s leaves the hide button
    /// active and the panel inactive; Objective_Hide does the reverse. Both swaps wait on scaled
    /// time, so they do not happen while the game is frozen.
    /// </summary>
    public void Objective_Show()
    {
        ObjectiveShow.GetComponent<Animation>().Play("Objective_BtnAnim");
        ObjectiveHide_Btn.GetComponent<Animation>().Play("Objective_BtnAnim");
        Invoke("Objective_Change", 2.0f);

    }
    void Objective_Change()
    {
        ObjectiveHide_Btn.SetActive(true);
        ObjectiveShow.SetActive(false);
    }
    public void Objective_Hide()
    {
        ObjectiveShow.GetComponent<Animation>().Play("Objective_hideAnim");
        ObjectiveHide_Btn.GetComponent<Animation>().Play("Objective_hideAnim");
        Invoke("ObjectiveHide_Change", 2.0f);
    }
    void ObjectiveHide_Change()
    {
        ObjectiveHide_Btn.SetActive(false);
        ObjectiveShow.SetActive(true);
    }
    /// <summary>
    /// Reloads the scene without changing LevelNo, so the same level and cutscene replay; Start
    /// then restores the time scale.
    /// </summary>
    public void Restart()
    {
        gameObject.GetComponent<AudioSource>().PlayOneShot(Buttonsound);
        LevelCompleteDialouge.SetActive(false);
        SceneManager.LoadScene("Gameplay");
    }
    void SoundDelay()
    {
        sm.soundon();
    }
    /// <summary>
    /// Setting activeLight back to true here overrides any off state set by AmbSoundOn, and it
    /// leaves that method's value counter unchanged.
    /// </summary>
    public void Resume()
    {
        gameObject.GetComponent<AudioSource>().PlayOneShot(Buttonsound);
        // A resume within 1.5s of Pause drops the freeze that is still pending.
        CancelInvoke("PauseDelay");
        AmbulanceSoundon.gameObject.GetComponent<PoliceLights>().activeLight = true;
        Time.timeScale = 1f;
        Pause_Dialouge_Box.SetActive(false);
    }
    /// <summary>
    /// Resets the time scale before leaving, so a paused game does not carry a zero scale into the
    /// menu scene.
    /// </summary>
    public void MainMenu()
    {
        gameObject.GetComponent<AudioSource>().PlayOneShot(Buttonsound);
        Time.timeScale = 1;
        SceneManager.LoadScene("Main_Menu");
    }
    /// <summary>
    /// Advances the saved level and reloads the scene so that Awake plays the next cutscene. For
    /// example, 4 becomes 5, a missing key reads 0 and becomes 1, and 10 or higher wraps to 1.
    /// </summary>
    public void Next()
    {
        gameObject.GetComponent<AudioSource>().PlayOneShot(Buttonsound);
        int level = PlayerPrefs.GetInt("LevelNo");
        if (level < 10)
        {
            PlayerPrefs.SetInt("LevelNo", level + 1);
            Levels[1].SetActive(true);
        }
        else
        {
            PlayerPrefs.SetInt("LevelNo", 1);
        }
        SceneManager.LoadScene("Gameplay");
    }
    /// <summary>
    /// For example, finishing level 3 writes 4 when 2 is stored and keeps 7 when 7 is stored.
    /// Finishing level 10 writes min(11, 10) = 10.
    /// </summary>
    public void onComplete()
    {

        // The stored count only grows: it becomes the current level + 1 when that is higher, and
        // stays at most 10, the number of levels.
        PlayerPrefs.SetInt("UnlockLevels", System.Math.Min(System.Math.Max(PlayerPrefs.GetInt("UnlockLevels"), uservalue + 1), 10));
        // Finishing level 5 shows the rate dialog in place of the level-complete dialog, and Later
        // then brings up the level-complete dialog. Either path freezes the game 2 s later through
        // CompleteTimescaledelay.
        if (uservalue == 5)
        {
            Rate_us_Dialouge.SetActive(true);
            Invoke("CompleteTimescaledelay", 2.0f);
        }
        else
        {
            LevelCompleteDialouge.SetActive(true);
            Invoke("CompleteTimescaledelay", 2.0f);
        }
    }
    /// <summary>
    /// Shared by onComplete and Later. Its 2 s wait uses scaled time, so it fires only while the
    /// scale is above 0.
    /// </summary>
    void CompleteTimescaledelay()
    {
        AmbulanceSoundon.gameObject.GetComponent<PoliceLights>().activeLight = false;
        Time.timeScale = 0f;
    }
    GameObject Car;
    GameObject ActiveLevel;
    /// <summary>
    /// Freezes the game behind one revive dialog: "Health" opens the health dialog and "Time" opens
    /// the timer dialog. Any other string opens neither but still disables the level timer and
    /// freezes. It needs an active object tagged LevelL that carries a Timer, because
    /// FindGameObjectWithTag returns null when none exists.
    /// </summary>
    public void RewardedVideoDialogueShow(string check)
    {
        Car = GameObject.FindGameObjectWithTag("traffic");
        ActiveLevel = GameObject.FindGameObjectWithTag("LevelL");
        if (check == "Health")
        {
            RewardedHealthVideoDialogue.SetActive(true);
        }
        if (check == "Time")
        {
            RewardedTimerVideoDialogue.SetActive(true);
        }
        ActiveLevel.gameObject.GetComponent<Timer>().enabled = false;
        Time.timeScale = 0f;
    }
    /// <summary>
    /// Runs after a timer-revive video. It unfreezes, refills the timer bar, re-enables the level
    /// Timer, calls revive on the Timer found by type, then writes a fresh time for the level.
    /// Levels 1 and 2 get 1:30 and levels 3 and 4 get 2:00; each level after that adds 30 s, up to
    /// 5:00 at level 10.
    /// </summary>
    public void AfterTimerWatchVideo()
    {
        tc = FindObjectOfType<Timer>();
        Time.timeScale = 1f;
        Car = GameObject.FindGameObjectWithTag("traffic");
        ActiveLevel = GameObject.FindGameObjectWithTag("LevelL");
        TimerReviveHealthBar.fillAmount = 1f;
        RewardedTimerVideoDialogue.SetActive(false);
        ActiveLevel.gameObject.GetComponent<Timer>().enabled = true;
        // revive runs before Minutes and Seconds are written, so for levels 1 to 10 the values
        // below are what the timer keeps. Any other uservalue keeps whatever revive left.
        tc.revive();
        switch (uservalue)
        {
            case 1:
                print(350 + "----vbosdho");
                Time.timeScale = 1f;
                tc.Minutes = 1;
                tc.Seconds = 30;
                ActiveLevel.gameObject.GetComponent<Timer>().enabled = true;
                break;
            case 2:
                tc.Minutes = 1;
                tc.Seconds = 30;
                Time.timeScale = 1f;
                ActiveLevel.gameObject.GetComponent<Timer>().enabled = true;
                break;
            case 3:
                tc.Minutes = 2;
                tc.Seconds = 0;
                Time.timeScale = 1f;
                ActiveLevel.gameObject.GetComponent<Timer>().enabled = true;
                break;
            case 4:
                tc.Minutes = 2;
                tc.Seconds = 0;
                Time.timeScale = 1;
                ActiveLevel.gameObject.GetComponent<Timer>().enabled = true;
                break;
            case 5:
                tc.Minutes = 2;
                tc.Seconds = 30;
                Time.timeScale = 1;
                ActiveLevel.gameObject.GetComponent<Timer>().enabled = true;
                break;
            case 6:
                tc.Minutes = 3;
                tc.Seconds = 0;
                Time.timeScale = 1;
                ActiveLevel.gameObject.GetComponent<Timer>().enabled = true;
                break;
            case 7:
                tc.Minutes = 3;
                tc.Seconds = 30;
                Time.timeScale = 1;
                ActiveLevel.gameObject.GetComponent<Timer>().enabled = true;
                break;
            case 8:
                tc.Minutes = 4;
                tc.Seconds = 0;
                Time.timeScale = 1;
                ActiveLevel.gameObject.GetComponent<Timer>().enabled = true;
                break;
            case 9:
                tc.Minutes = 4;
                tc.Seconds = 30;
                Time.timeScale = 1;
                ActiveLevel.gameObject.GetComponent<Timer>().enabled = true;
                break;
            case 10:
                tc.Minutes = 5;
                tc.Seconds = 0;
                Time.timeScale = 1;
                ActiveLevel.gameObject.GetComponent<Timer>().enabled = true;
                break;
        }
    }
    /// <summary>
    /// Refills both the revive bar and the ambulance's own HealthBar, using the Ambulance found in
    /// Start. It also restarts the level timer that RewardedVideoDialogueShow disabled.
    /// </summary>
    public void AfterHealthWatchVideo()
    {
        Time.timeScale = 1f;
        HealthReviveBar.fillAmount = 1f;
        Car = GameObject.FindGameObjectWithTag("traffic");
        ActiveLevel = GameObject.FindGameObjectWithTag("LevelL");
        RewardedHealthVideoDialogue.SetActive(false);
        ActiveLevel.gameObject.GetComponent<Timer>().enabled = true;
        vc.HealthBar.fillAmount = 1f;
        Time.timeScale = 1f;
    }
    /// <summary>
    /// Used when no video can be shown: it closes every revive dialog and ends the level as failed.
    /// The scale is set to 1 first because the dialogs froze the game, and at a scale of 0
    /// LevelField's 1.5 s Invoke would never fire.
    /// </summary>
    public void OkButtonNoVideoAvailable()
    {
        Time.timeScale = 1f;
        NoVideoAvailableDialogue.SetActive(false);
        RewardedTimerVideoDialogue.SetActive(false);
        RewardedHealthVideoDialogue.SetActive(false);
        LevelField();
    }
    /// <summary>
    /// Shows the failure object at once, then after 1.5 s of scaled time shows UI_Hide and freezes
    /// the game.
    /// </summary>
    public void LevelField()
    {
        print("LevelField");
        Level_Field.SetActive(true);
        Invoke("FieldDelay", 1.5f);
    }
    void FieldDelay()
    {
        UI_Hide.SetActive(true);
        Time.timeScale = 0f;
    }
    public void Message_ok()
    {
    }
    void ObjectiveDelay()
    {
    }
    public void rate_us()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app");
    }
    /// <summary>
    /// Closes the rate dialog shown after level 5 and continues the normal completion path. The
    /// scale is reset to 1 so the complete dialog can run and CompleteTimescaledelay can fire again
    /// 2 s later.
    /// </summary>
    public void Later()
    {
        Time.timeScale = 1;
        Rate_us_Dialouge.SetActive(false);
        LevelCompleteDialouge.SetActive(true);
        Invoke("CompleteTimescaledelay", 2.0f);
    }
    /// <summary>
    /// Each call flips the police lights: the first call turns them off, the next turns them on,
    /// and so on. The counter is kept apart from the light state, which Pause, Resume and
    /// completion set directly.
    /// </summary>
    public void AmbSoundOn()
    {
        if (value == 0)
        {
            AmbulanceSoundon.gameObject.GetComponent<PoliceLights>().activeLight = false;
            value = 1;
        }
        else
        {
            AmbulanceSoundon.gameObject.GetComponent<PoliceLights>().activeLight = true;
            value = 0;
        }
    }
}
