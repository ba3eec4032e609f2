    /// <summary>
    /// Integer result codes for SDK init, login, age verification and info-sending callbacks; each
    /// group shares a leading digit, success codes end in 01 to 03, failures in 10 or 11, and login
    /// cancel is 320.
    /// </summary>
    public class callBackState
{
    public static int CODE_INIT_SDK_ACTIVITY_SUCCESS = 101;
    public static int CODE_INIT_SDK_ACTIVITY_FAILED = 110;

    public static int CODE_LOGIN_SUCCESS = 301;
    public static int CODE_LOGIN_FAILED = 310;
    public static int CODE_LOGIN_CANCEL = 320;

    public static int CODE_VERIFIED_SUCCESS_18_TO_MAX = 401;
    public static int CODE_VERIFIED_SUCCESS_16_TO_18 = 402;
    public static int CODE_VERIFIED_SUCCESS_0_TO_16 = 403;
    public static int CODE_VERIFIED_FAILED_RESUME_GAME = 410;
    public static int CODE_VERIFIED_FAILED_STOP_GAME = 411;

    public static int CODE_SEND_INFO_SUCCESS = 501;
    public static int CODE_SEND_INFO_FAILED = 510;
}
