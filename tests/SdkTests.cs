/*
 * Tests an SDKManager component inside the host engine, checking the calls it makes to the
 * platform activity (recorded in Engine.SdkCalls) and the lines it prints (recorded in
 * Engine.Printed). The constructor's Engine.Reset gives every test a fresh engine. Cases that
 * expect no activity call switch Engine.Platform to WindowsEditor partway through, then check that
 * the recorded calls stay as they were. Callbacks are delivered with SendMessage on the manager's
 * own object.
 */
using System;
using System.Linq;
using EngineHost;
using UnityEngine;
using Xunit;

/// <summary>
/// SDKManager as a scene holds it, against the stand-in SDK activity.
/// </summary>
public class SdkTests
{
    public SdkTests()
    {
        Engine.Reset();
    }

    /// <summary>
    /// The component renames its object to "SDKManager", as the first test checks.
    /// </summary>
    static SDKManager NewSdk()
    {
        return new GameObject("Sdk").AddComponent<SDKManager>();
    }

    [Fact]
    public void FirstSdkManagerIsKeptAcrossLoadsAndLaterCopiesDestroyThemselves()
    {
        SDKManager first = NewSdk();
        Assert.Equal("SDKManager", first.gameObject.name);
        Engine.LoadScene("Other");
        Assert.True(first);
        // A destroyed Unity object converts to false, so a second manager must destroy itself as
        // soon as it is added.
        Assert.False(NewSdk());
        Assert.Same(first, SDKManager.GetInstance());
        // After the reset no manager exists, so GetInstance has to create one, and later calls
        // must return that same one.
        Engine.Reset();
        SDKManager made = SDKManager.GetInstance();
        Assert.Equal("SDKManager", made.gameObject.name);
        Assert.Same(made, SDKManager.GetInstance());
    }

    [Fact]
    public void ContactFlagFollowsTheStoredValueAndContactShow()
    {
        // With no stored "Contact" value the flag starts true, while a stored 2 makes it false.
        Assert.True(NewSdk().contact);
        Engine.Reset();
        PlayerPrefs.SetInt("Contact", 2);
        SDKManager sdk = NewSdk();
        Assert.False(sdk.contact);
        // One argument stores 1 and sets the flag, another stores 2 and clears it, and any other
        // argument changes neither.
        sdk.ContactShow("vivo");
        Assert.Equal(1, PlayerPrefs.GetInt("Contact"));
        Assert.True(sdk.contact);
        sdk.ContactShow("mi");
        Assert.Equal(2, PlayerPrefs.GetInt("Contact"));
        Assert.False(sdk.contact);
        sdk.ContactShow("other");
        Assert.Equal(2, PlayerPrefs.GetInt("Contact"));
        Assert.False(sdk.contact);
    }

    [Fact]
    public void AdRequestsCallTheActivityMethodOfEachAdTypeAndAdCallbacksPrint()
    {
        SDKManager sdk = NewSdk();
        string[] methods = { "showBanner", "closeBanner", "showNativeBanner", "closeNativeBanner", "showInterstitialAd",
            "showRewardVideo", "showMultipleNativeInterstitialAd", "showNativeInterstitialAd", "showSplashAd" };
        foreach (AdType type in Enum.GetValues<AdType>())
        {
            sdk.RequestAd(type);
            sdk.RequestAds(type, 4);
        }
        // Each method is expected twice in enum order: "()" from RequestAd and "(4)" from
        // RequestAds, except the splash ad, which drops the count.
        string[] expected = methods.SelectMany(m => new[] { m + "()", m + (m == "showSplashAd" ? "()" : "(4)") }).ToArray();
        Assert.Equal(expected, Engine.SdkCalls);

        Engine.Platform = RuntimePlatform.WindowsEditor;
        sdk.RequestAds(AdType.ShowBanner, 1);
        // With the platform switched, the request adds nothing to the 18 recorded calls.
        Assert.Equal(expected.Length, Engine.SdkCalls.Count);

        foreach (string callback in new[] { "onAdReady", "onAdClose", "onAdShow", "onAdFailed", "onAdClick" })
        {
            sdk.gameObject.SendMessage(callback, "banner");
            Assert.Equal("WDunity_" + callback + ":banner", Engine.Printed.Last());
        }
    }

    [Fact]
    public void PayIsAnsweredUnpaidThroughPayFailed()
    {
        SDKManager sdk = NewSdk();
        sdk.ShowPay("Gold", "100 gold", 6, 7);
        Assert.Equal(new[] { "pay(Gold, 100 gold, 6, 7)" }, Engine.SdkCalls);
        Assert.Contains(Engine.Printed, l => l.StartsWith("WD_LOG_payFailed : "));
        // The failure is answered with code 7 and the message "not paid", in that order.
        Assert.Equal(new[] { "WD :7", "WD :not paid" }, Engine.Printed.TakeLast(2));

        Engine.Platform = RuntimePlatform.WindowsEditor;
        sdk.ShowPay("Gold", "100 gold", 6, 7);
        Assert.Single(Engine.SdkCalls);
    }

    [Fact]
    public void VerificationStartsFiveSecondsAfterStartAndItsCallbacksPrint()
    {
        SDKManager sdk = NewSdk();
        // 4.9 seconds falls short of the five-second delay, and the next 0.2 seconds passes it.
        Engine.RunSeconds(4.9f);
        Assert.Empty(Engine.SdkCalls);
        Engine.RunSeconds(0.2f);
        Assert.Equal(new[] { "verified()", "sendInfo({\"roleId\":\"default\",\"roleName\":\"default\",\"roleLevel\":0,"
            + "\"realmId\":\"default\",\"realmName\":\"default\",\"chapter\":\"default\",\"combatValue\":0,\"pointValue\":0})" },
            Engine.SdkCalls);

        foreach (string callback in new[] { "onLogin", "onVerified", "onSendInfo" })
        {
            sdk.gameObject.SendMessage(callback, "{\"code\":\"401\",\"msg\":\"" + callback + " done\"}");
            // Each callback parses the JSON's code and msg fields and prints them in that order.
            Assert.Equal(new[] { "WD :401", "WD :" + callback + " done" }, Engine.Printed.TakeLast(2));
        }

        sdk.JumpCool();
        Assert.Equal("jump(3)", Engine.SdkCalls.Last());
    }

    [Fact]
    public void QuitCallsOnQuitGameOnAndroidOnly()
    {
        SDKManager sdk = NewSdk();
        sdk.Quit_Unity();
        Assert.Equal(new[] { "onQuitGame()" }, Engine.SdkCalls);
        Engine.Platform = RuntimePlatform.WindowsEditor;
        sdk.Quit_Unity();
        Assert.Single(Engine.SdkCalls);
    }
}
