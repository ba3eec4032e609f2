    /// <summary>
    /// Plain data holder for a callback's code and message, both as strings.
    /// </summary>
    public class loginVerifiedSendInfoCallBackInfo
{
    public string code;
    public string msg;
}
