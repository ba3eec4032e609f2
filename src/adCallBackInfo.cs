    /// <summary>
    /// Plain data holder for an ad callback's type, param and msg strings.
    /// </summary>
    public class adCallBackInfo
{
    public string type;
    public string param;
    public string msg;
}
