/*
 * Bridges Unity and the Android activity through AndroidJavaClass and AndroidJavaObject. A
 * persistent singleton caches the current activity in Start and, five seconds later, calls its
 * verified and sendInfo methods. Public methods call the native payment, ad, jump and quit methods
 * by name. The public callbacks receive strings, parse JSON into callback info types and log the
 * fields; only onAdComplete and ContactShow do more than log. The contact flag is restored from
 * PlayerPrefs in Awake and rewritten by ContactShow, so it survives restarts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SDKManager : MonoBehaviour
{
    /// <summary>
    /// Holds the one surviving component, set by Awake on the first SDKManager to wake or through
    /// GetInstance.
    /// </summary>
    private static SDKManager instance;

    private SDKManager() { }

    public static SDKManager GetInstance()
    {
        // When no instance exists, a new GameObject is created; AddComponent runs Awake right
        // away, which already stores the component in instance before the assignment here repeats
        // it.
        if (instance == null)
        {
            instance = new GameObject("SDKManager").AddComponent<SDKManager>();
        }
        return instance;
    }

    /// <summary>
    /// True when the stored Contact preference is unset or 1, false after 2; ContactShow also
    /// changes it at run time.
    /// </summary>
    public bool contact = false;
    /// <summary>
    /// ac and ao are assigned only in Start; ao is the activity that SDKVerified, InitializeAds,
    /// InitializeAds2 and JumpCool call into, so those need Start to have run.
    /// </summary>
    private AndroidJavaClass ac;
    private AndroidJavaObject ao;
    private string[] ads = new string[4];

    private void Awake()
    {
        // The object is renamed so it can be found by the name SDKManager however it was created,
        // since Unity's native-to-script messaging addresses objects by name.
        this.gameObject.name = "SDKManager";
        // A later copy destroys its own GameObject so the first instance stays the only one, and
        // DontDestroyOnLoad keeps that first one across scene loads.
        if (instance)
        {
            DestroyImmediate(this.gameObject);
        }
        else
        {
            DontDestroyOnLoad(this.gameObject);
            instance = this;
        }
        // PlayerPrefs.GetInt returns 0 for a missing key, so a first run counts as contact shown;
        // any stored value other than 0, 1 or 2 leaves contact at its field default of false.
        if (PlayerPrefs.GetInt("Contact") == 0 || PlayerPrefs.GetInt("Contact") == 1)
        {
            contact = true;
        }
        else if (PlayerPrefs.GetInt("Contact") == 2)
        {
            contact = false;
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        // The activity is looked up once here and reused by later calls through ao.
        ac = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        ao = ac.GetStatic<AndroidJavaObject>("currentActivity");
        StartCoroutine(SDKVerified());
    }

    IEnumerator SDKVerified()
    {
        // After the 5 second wait, verified is called first and sendInfo second.
        yield return new WaitForSeconds(5);
        ao.Call("verified");
        SendInfo msg = new SendInfo()
        {
            roleId = "default",
            roleName = "default",
            roleLevel = 0,
            realmId = "default",
            realmName = "default",
            chapter = "default",
            combatValue = 0,
            pointValue = 0
        };
        // JsonUtility turns the SendInfo fields into the JSON text that is logged and then passed
        // to the native sendInfo method.
        string personJson = JsonUtility.ToJson(msg);
        Debug.Log(personJson);
        ao.Call("sendInfo", personJson);
    }

    /// <summary>
    /// Calls the Java method named by Method with one ad id, openId and two ints; InitializeAds2
    /// differs only in passing an array of ids.
    /// </summary>
    private void InitializeAds(string Method, string adId, string openId, int param, int limit)
    {
        ao.Call(Method, adId, openId, param, limit);
    }

    private void InitializeAds2(string Method, string[] adIds, string openId, int gravity, int limit)
    {
        ao.Call(Method, adIds, openId, gravity, limit);
    }

    /// <summary>
    /// Does nothing outside Android; on Android it fetches the activity afresh instead of using ao,
    /// so it does not depend on Start having run.
    /// </summary>
    public void ShowPay(string productName,string productDesc,int amount,int param)
    {
        if(Application.platform == RuntimePlatform.Android)
        {
            using AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            using AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("pay",productName,productDesc,amount,param);
        }
    }

    /// <summary>
    /// Passes the fixed argument 3 to the native jump method through the cached ao.
    /// </summary>
    public void JumpCool()
    {
        ao.Call("jump", 3);
    }

    /// <summary>
    /// Maps each AdType to one native method name and passes param to it; a null activity or a type
    /// outside the nine listed results in no call.
    /// </summary>
    public void RequestAds(AdType Type,int param)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                if (jo != null)
                {
                    if (Type == AdType.ShowBanner)
                    {
                        jo.Call("showBanner", param);
                    }
                    else if(Type == AdType.CloseBanner)
                    {
                        jo.Call("closeBanner", param);
                    }
                    else if (Type == AdType.ShowNativeBanner)
                    {
                        jo.Call("showNativeBanner", param);
                    }
                    else if (Type == AdType.CloseNativeBanner)
                    {
                        jo.Call("closeNativeBanner", param);
                    }
                    else if (Type == AdType.ShowInterstitialAd)
                    {
                        jo.Call("showInterstitialAd", param);
                    }
                    else if (Type == AdType.ShowReward)
                    {
                        jo.Call("showRewardVideo", param);
                    }
                    else if (Type == AdType.ShowManyAdIdInterstitialAd)
                    {
                        jo.Call("showMultipleNativeInterstitialAd", param);
                    }
                    else if (Type == AdType.ShowNativeInterstitialAd)
                    {
                        jo.Call("showNativeInterstitialAd", param);
                    }
                    else if (Type == AdType.ShowSplashAd)
                    {
                        // The splash ad is the one type that ignores param and calls the method
                        // with no argument.
                        jo.Call("showSplashAd");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Unlike RequestAds, this has no platform check, so calling it outside Android reaches the
    /// Java bridge anyway. It calls the parameterless native methods.
    /// </summary>
    public void RequestAd(AdType Type)
    {
        using AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        using AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        // A null activity skips every call, and an AdType outside the nine listed also calls
        // nothing.
        if (jo != null)
        {
            if (Type == AdType.ShowBanner)
            {
                jo.Call("showBanner");
            }
            else if (Type == AdType.CloseBanner)
            {
                jo.Call("closeBanner");
            }
            else if (Type == AdType.ShowNativeBanner)
            {
                jo.Call("showNativeBanner");
            }
            else if (Type == AdType.CloseNativeBanner)
            {
                jo.Call("closeNativeBanner");
            }
            else if (Type == AdType.ShowInterstitialAd)
            {
                jo.Call("showInterstitialAd");
            }
            else if (Type == AdType.ShowReward)
            {
                jo.Call("showRewardVideo");
            }
            else if (Type == AdType.ShowManyAdIdInterstitialAd)
            {
                jo.Call("showMultipleNativeInterstitialAd");
            }
            else if (Type == AdType.ShowNativeInterstitialAd)
            {
                jo.Call("showNativeInterstitialAd");
            }
            else if (Type == AdType.ShowSplashAd)
            {
                jo.Call("showSplashAd");
            }
        }
    }

    
    /// <summary>
    /// 广告加载成功回调
    /// </summary>
    /// <param name="obj"></param>
    public void onAdReady(object obj)
    {
        // This and the ad callbacks down to onAdClick only log obj after a prefix; obj.ToString()
        // throws if obj is null.
        Debug.Log("WDunity_onAdReady:" + obj.ToString());
    }
    /// <summary>
    /// 广告关闭回调
    /// </summary>
    /// <param name="obj"></param>
    public void onAdClose(object obj)
    {
        Debug.Log("WDunity_onAdClose:" + obj.ToString());
    }

    /// <summary>
    /// 广告显示成功回调
    /// </summary>
    /// <param name="obj"></param>
    public void onAdShow(object obj)
    {
        Debug.Log("WDunity_onAdShow:" + obj.ToString());
    }

    /// <summary>
    /// 广告显示失败回调
    /// </summary>
    /// <param name="obj"></param>
    public void onAdFailed(object obj)
    {
        Debug.Log("WDunity_onAdFailed:" + obj.ToString());
    }

    /// <summary>
    /// 广告点击回调
    /// </summary>
    /// <param name="obj"></param>
    public void onAdClick(object obj)
    {
        Debug.Log("WDunity_onAdClick:" + obj.ToString());
    }
    /// <summary>
    /// 激励视频观看完回调
    /// </summary>
    public void onAdComplete()
    {
        // The finished rewarded video is the only ad event passed on, to RewardSuccess on the
        // S_Rewardedvideo instance.
        S_Rewardedvideo.GetInstance().RewardSuccess();
    }

    /// <summary>
    /// 展示按钮
    /// </summary>
    /// <param name="bo"></param>
    public void ContactShow(string bo)
    {
        // Each recognized string both stores a Contact value for the next Awake and sets contact
        // now: the first stores 1 and sets true, the second stores 2 and sets false; any other
        // string changes nothing.
        if (bo == "vivo")
        {
            PlayerPrefs.SetInt("Contact", 1);
            contact = true;
        }
        else if (bo == "mi")
        {
            PlayerPrefs.SetInt("Contact", 2);
            contact = false;
        }
    }

    /// <summary>
    /// 支付成功
    /// </summary>
    /// <param name="obj"></param>
    public void paySuccess(System.Object obj)
    {
        // The cast requires obj to be a string, so another type throws before the JSON is read;
        // the parsed param and msg are then only logged.
        Debug.Log("WD_LOG_paySuccess : " + (string)obj);
        string str = obj.ToString();
        // JsonUtility fills only fields whose names match keys in the text, so a missing key
        // leaves param or msg at its default and the log shows nothing after the prefix.
        payCallBackInfo paycallbackInfo = JsonUtility.FromJson<payCallBackInfo>(str);
        Debug.Log("WD :" + paycallbackInfo.param);
        Debug.Log("WD :" + paycallbackInfo.msg);
    }
    /// <summary>
    /// 支付失败
    /// </summary>
    /// <param name="obj"></param>
    public void payFailed(System.Object obj)
    {
        Debug.Log("WD_LOG_payFailed : " + (string)obj);
        string str = obj.ToString();
        payCallBackInfo paycallbackInfo = JsonUtility.FromJson<payCallBackInfo>(str);
        Debug.Log("WD :" + paycallbackInfo.param);
        Debug.Log("WD :" + paycallbackInfo.msg);

    }
    /// <summary>
    /// 支付取消
    /// </summary>
    /// <param name="obj"></param>
    public void payCancel(System.Object obj)
    {
        Debug.Log("WD_LOG_payCancel : " + (string)obj);
        string str = obj.ToString();
        payCallBackInfo paycallbackInfo = JsonUtility.FromJson<payCallBackInfo>(str);
        Debug.Log("WD :" + paycallbackInfo.param);
        Debug.Log("WD :" + paycallbackInfo.msg);
    }

    /// <summary>
    /// 登录接口回调
    /// </summary>
    /// <param name="obj"></param>
    public void onLogin(System.Object obj)
    {
        Debug.Log("WD_LOG_onLogin : " + (string)obj);
        string str = obj.ToString();
        // Login, sendInfo and verified results share one callback info type, and its code string
        // selects the branch.
        loginVerifiedSendInfoCallBackInfo logincallbackInfo = JsonUtility.FromJson<loginVerifiedSendInfoCallBackInfo>(str);
        Debug.Log("WD :" + logincallbackInfo.code);
        Debug.Log("WD :" + logincallbackInfo.msg);
        // The codes are ints, so they are compared as decimal text. The native side must send the
        // number, such as "301", and any other text matches no branch.
        if (logincallbackInfo.code == callBackState.CODE_LOGIN_SUCCESS.ToString())
        {
            //登录成功
        }
        else if (logincallbackInfo.code == callBackState.CODE_LOGIN_FAILED.ToString())
        {
            //登录失败
        }
        else if (logincallbackInfo.code == callBackState.CODE_LOGIN_CANCEL.ToString())
        {
            //登录取消
        }
    }
    /// <summary>
    /// 上传信息回调
    /// </summary>
    /// <param name="obj"></param>
    public void onSendInfo(System.Object obj)
    {
        Debug.Log("WD_LOG_onSendInfo : " + (string)obj);
        string str = obj.ToString();
        loginVerifiedSendInfoCallBackInfo sendInfoCallbackInfo = JsonUtility.FromJson<loginVerifiedSendInfoCallBackInfo>(str);
        Debug.Log("WD :" + sendInfoCallbackInfo.code);
        Debug.Log("WD :" + sendInfoCallbackInfo.msg);
        // Success is tested before failure; a code matching neither is only logged.
        if (sendInfoCallbackInfo.code == callBackState.CODE_SEND_INFO_SUCCESS.ToString())
        {
            //传参成功
        }
        else if (sendInfoCallbackInfo.code == callBackState.CODE_SEND_INFO_FAILED.ToString())
        {
            //传参失败
        }
    }
    /// <summary>
    /// 实名认证回调
    /// </summary>
    /// <param name="obj"></param>
    public void onVerified(System.Object obj)
    {
        Debug.Log("WD_LOG_onVerified : " + (string)obj);
        string str = obj.ToString();
        loginVerifiedSendInfoCallBackInfo verifiedCallbackInfo = JsonUtility.FromJson<loginVerifiedSendInfoCallBackInfo>(str);
        Debug.Log("WD :" + verifiedCallbackInfo.code);
        Debug.Log("WD :" + verifiedCallbackInfo.msg);
        // The five verification outcomes are tested in order and at most one branch runs; an
        // unknown code falls through after logging.
        if (verifiedCallbackInfo.code == callBackState.CODE_VERIFIED_SUCCESS_18_TO_MAX.ToString())
        {
            //验证成功（18周岁以上）
        }
        else if (verifiedCallbackInfo.code == callBackState.CODE_VERIFIED_SUCCESS_16_TO_18.ToString())
        {
            //验证成功（16-18周岁）
        }
        else if (verifiedCallbackInfo.code == callBackState.CODE_VERIFIED_SUCCESS_0_TO_16.ToString())
        {
            //验证成功（0-16周岁）
        }
        else if (verifiedCallbackInfo.code == callBackState.CODE_VERIFIED_FAILED_RESUME_GAME.ToString())
        {
            //验证失败，游戏继续
        }
        else if (verifiedCallbackInfo.code == callBackState.CODE_VERIFIED_FAILED_STOP_GAME.ToString())
        {
            //验证失败，游戏停止
        }
    }
    #region 调起应用退出
    public void Quit_Unity()
    {
        // Only on Android, and only with a non-null activity, does this call the native
        // onQuitGame; elsewhere it does nothing.
        if (Application.platform == RuntimePlatform.Android)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                if (jo != null)
                {
                    jo.Call("onQuitGame");
                }
            }
        }
    }
    #endregion
}
