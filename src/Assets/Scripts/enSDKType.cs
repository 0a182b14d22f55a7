//广告平台
public enum enSDKType
{
    /// <summary>
    /// The only platform; InterfaceManager passes it to InitAd.
    /// </summary>
    GroMore
}
