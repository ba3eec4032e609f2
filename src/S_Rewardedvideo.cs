using UnityEngine;

/// <summary>
/// Asks the SDK for a rewarded video and, once SDKManager.onAdComplete reports it watched, hands the
/// reward to what waits for it: an open revive dialog in Gameplay, else the level selection screen.
/// </summary>
public class S_Rewardedvideo : MonoBehaviour
{
    private static S_Rewardedvideo instance;

    private S_Rewardedvideo() { }

    public static S_Rewardedvideo GetInstance()
    {
        if (instance == null)
        {
            instance = new GameObject("S_Rewardedvideo").AddComponent<S_Rewardedvideo>();
        }
        return instance;
    }

    private void Awake()
    {
        instance = this;
    }

    public void ShowRewardVideo()
    {
        SDKManager.GetInstance().RequestAd(AdType.ShowReward);
    }

    public void RewardSuccess()
    {
        LevelManage lm = FindObjectOfType<LevelManage>();
        if (lm != null && lm.RewardedTimerVideoDialogue.activeSelf)
        {
            lm.AfterTimerWatchVideo();
        }
        else if (lm != null && lm.RewardedHealthVideoDialogue.activeSelf)
        {
            lm.AfterHealthWatchVideo();
        }
        else if (LevelSelection.ls != null)
        {
            LevelSelection.ls.unLockNectLevel();
        }
    }
}
