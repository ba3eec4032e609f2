    /// <summary>
    /// Plain data holder for a payment callback's param and msg strings.
    /// </summary>
    public class payCallBackInfo {
    public string param;
    public string msg;
}
