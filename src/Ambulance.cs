using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's ambulance. HealthBar shows its health, refilled by LevelManage.AfterHealthWatchVideo.
/// </summary>
public class Ambulance : MonoBehaviour
{
    public Image HealthBar;
}
