/// <summary>
/// The ad kinds that SDKManager.RequestAd and RequestAds ask the SDK's activity for.
/// </summary>
public enum AdType
{
    ShowBanner,
    CloseBanner,
    ShowNativeBanner,
    CloseNativeBanner,
    ShowInterstitialAd,
    ShowReward,
    ShowManyAdIdInterstitialAd,
    ShowNativeInterstitialAd,
    ShowSplashAd
}
