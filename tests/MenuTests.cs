/*
 * Tests load Main_Menu or Level_Selection through Program.Load, take the scene's script and call
 * its button methods, then check active flags, PlayerPrefs, the engine's printed lines and SDK
 * calls, and how often a scene was loaded. Selection writes UnlockLevels only for a positive
 * count, so 0 leaves the scene's own default in force. Lock reads a level button's third child,
 * whose active flag tells whether that level is locked.
 */
using System.Linq;
using EngineHost;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The main menu and level selection jobs, through the start's scenes.
/// </summary>
public class MenuTests : SceneTest
{
    MainMenuScript Menu()
    {
        Program.Load("Main_Menu");
        return Get<MainMenuScript>();
    }

    LevelSelection Selection(int unlocked)
    {
        if (unlocked > 0)
        {
            PlayerPrefs.SetInt("UnlockLevels", unlocked);
        }
        Program.Load("Level_Selection");
        return Get<LevelSelection>();
    }

    static GameObject Lock(LevelSelection selection, int level)
    {
        return selection.Level[level - 1].transform.GetChild(2).gameObject;
    }

    [Fact]
    public void MenuOpensLogsPrivacyAsksForBannerAndHidesRateButtonWithoutContact()
    {
        MainMenuScript menu = Menu();
        // A fresh engine prints a privacy check of 0; the second load shows that a stored Contact
        // of 2 hides Rateus.
        Assert.Contains("PrivacyDialogueCheck 0", Engine.Printed);
        Assert.True(menu.Rateus.activeSelf);
        Assert.Contains("showBanner()", Engine.SdkCalls);

        Engine.Reset();
        PlayerPrefs.SetInt("Contact", 2);
        Assert.False(Menu().Rateus.activeSelf);
    }

    [Fact]
    public void PlayFillsTheBarAndLoadsColorSelectionOnce()
    {
        MainMenuScript menu = Menu();
        menu.onPlay();
        Assert.True(menu.Load_Image.activeSelf);
        Assert.Equal(new[] { menu.buttonsound }, menu.GetComponent<AudioSource>().played);
        Engine.RunSeconds(0.5f);
        // Half a second into onPlay the bar reads 0.3, and Color_Selection has loaded once by 2.5
        // s.
        Assert.Equal(0.3f, menu.LoadingLine.fillAmount, 3);
        Engine.RunSeconds(2);
        Assert.Equal(1, Loads("Color_Selection"));
    }

    [Fact]
    public void AgreeStoresPrivacyAndPolicyOpensThePage()
    {
        MainMenuScript menu = Menu();
        menu.AgreeButton();
        Assert.Equal(1, PlayerPrefs.GetInt("PrivacyCheck"));
        Assert.False(menu.PrivacyDialogue.activeSelf);
        menu.PolicyButton();
        Assert.Equal("OpenURL https://sites.google.com/view/exampledeveloper/home", Engine.Printed.Last());
    }

    [Fact]
    public void EscapeAndExitAskTheSdkToQuitOnAndroidOnly()
    {
        MainMenuScript menu = Menu();
        Engine.PressKey(KeyCode.Escape);
        Engine.RunFrame();
        menu.onExit();
        // The count of 2 before the platform change shows the engine starts on Android, where both
        // Escape and onExit ask the SDK to quit; in the editor onExit adds none.
        Assert.Equal(2, Engine.SdkCalls.Count(c => c == "onQuitGame()"));
        Engine.Platform = RuntimePlatform.WindowsEditor;
        menu.onExit();
        Assert.Equal(2, Engine.SdkCalls.Count(c => c == "onQuitGame()"));
    }

    [Fact]
    public void RateHintStoreNoAndYes()
    {
        MainMenuScript menu = Menu();
        menu.onRateus();
        Assert.True(menu.HintPanel.activeSelf);
        menu.CloseHintPanel();
        Assert.False(menu.HintPanel.activeSelf);
        menu.onMoreApp();
        Assert.Equal("OpenURL https://play.google.com/store/apps/developer?id=Example+Developer", Engine.Printed.Last());
        menu.No();
        // No shows Rate_us for between 0.9 and 1.1 s; Yes requests quitting about 1 s later.
        Engine.RunSeconds(0.9f);
        Assert.True(menu.Rate_us.activeSelf);
        Engine.RunSeconds(0.2f);
        Assert.False(menu.Rate_us.activeSelf);
        menu.Yes();
        Engine.RunSeconds(1.1f);
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void PanelButtonsSwapTheBackPanels()
    {
        MainMenuScript menu = Menu();
        menu.ShowBack_1();
        Assert.True(menu.back_1.activeSelf);
        Assert.False(menu.back.activeSelf);
        menu.ShowBack_2();
        Assert.True(menu.back_2.activeSelf);
        menu.Close();
        Assert.False(menu.back_1.activeSelf);
        menu.ShowContact();
        Assert.True(menu.Contact.activeSelf);
        menu.CloceContact();
        Assert.False(menu.Contact.activeSelf);
    }

    [Fact]
    public void SelectionOpensUnlockedLevelsAndShowsTheHandHints()
    {
        LevelSelection selection = Selection(0);
        // With nothing stored the scene writes 1, so only level 1 is open; the first locked
        // level's lock shows its child 0, and the unlock button stays visible.
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockLevels"));
        Assert.False(Lock(selection, 1).activeSelf);
        Assert.True(Lock(selection, 2).activeSelf);
        Assert.True(Lock(selection, 2).transform.GetChild(0).gameObject.activeSelf);
        Assert.True(selection.levelunlockButton.gameObject.activeSelf);
        // The hand hints appear within about 1 s and are gone by 6.1 s.
        Engine.RunSeconds(1.1f);
        Assert.True(selection.HandAnim[0].activeSelf && selection.HandAnim[1].activeSelf);
        Engine.RunSeconds(5);
        Assert.False(selection.HandAnim[0].activeSelf || selection.HandAnim[1].activeSelf);

        Engine.Reset();
        selection = Selection(10);
        // With all ten open the unlock button hides and no lock shows.
        Assert.False(selection.levelunlockButton.gameObject.activeSelf);
        Assert.All(selection.Level, level => Assert.False(level.transform.GetChild(2).gameObject.activeSelf));
    }

    [Fact]
    public void ChoosingAnUnlockedLevelStoresItAndLoadsGameplay()
    {
        LevelSelection selection = Selection(2);
        selection.onnext();
        // Level 3 is still locked with 2 unlocked, so choosing it stores nothing and shows no
        // loading screen.
        selection.OnLevelSelect(3);
        Assert.Equal(0, PlayerPrefs.GetInt("LevelNo"));
        Assert.False(selection.Loading.activeSelf);

        selection.OnLevelSelect(1);
        selection.OnLevelSelect(2);
        // The last chosen button turns gray and the earlier one back to white; each choice plays a
        // sound on the main camera.
        Assert.Equal(Color.white, selection.Level[0].GetComponent<Image>().color);
        Assert.Equal(Color.gray, selection.Level[1].GetComponent<Image>().color);
        Assert.Equal(2, Camera.main.GetComponent<AudioSource>().played.Count);
        Assert.Equal(2, PlayerPrefs.GetInt("LevelNo"));
        Assert.True(selection.Loading.activeSelf);
        Engine.RunSeconds(1);
        // The bar reads 0.3 after 1 s, and Gameplay has loaded once by 3.5 s.
        Assert.Equal(0.3f, selection.LoadingLine.fillAmount, 3);
        Engine.RunSeconds(2.5f);
        Assert.Equal(1, Loads("Gameplay"));
    }

    [Fact]
    public void RewardedVideoUnlocksTheNextLevelUpToTen()
    {
        LevelSelection selection = Selection(0);
        Get<S_Rewardedvideo>().ShowRewardVideo();
        Assert.Equal("showRewardVideo()", Engine.SdkCalls.Last());
        GameObject.Find("SDKManager").SendMessage("onAdComplete", null);
        // A completed ad raises the count from 1 to 2, removes level 2's lock and moves the child
        // 0 marker to level 3's lock.
        Assert.Equal(2, PlayerPrefs.GetInt("UnlockLevels"));
        Assert.False(Lock(selection, 2).activeSelf);
        Assert.True(Lock(selection, 3).transform.GetChild(0).gameObject.activeSelf);

        PlayerPrefs.SetInt("UnlockLevels", 5);
        // UnlockLevels reads the stored count again, so level 5 opens; at 10 another completed ad
        // leaves the count at 10.
        selection.UnlockLevels();
        Assert.False(Lock(selection, 5).activeSelf);
        PlayerPrefs.SetInt("UnlockLevels", 10);
        GameObject.Find("SDKManager").SendMessage("onAdComplete", null);
        Assert.Equal(10, PlayerPrefs.GetInt("UnlockLevels"));
    }

    [Fact]
    public void BackOkAndSoundButtons()
    {
        LevelSelection selection = Selection(1);
        selection.ok();
        Assert.False(selection.NoVideoDialouges.activeSelf);
        selection.sounds();
        Assert.Equal(new[] { selection.butsound }, Camera.main.GetComponent<AudioSource>().played);
        selection.onBack();
        // onBack loads Color_Selection between 0.9 and 1.1 s later.
        Engine.RunSeconds(0.9f);
        Assert.Equal(0, Loads("Color_Selection"));
        Engine.RunSeconds(0.2f);
        Assert.Equal(1, Loads("Color_Selection"));
    }
}
