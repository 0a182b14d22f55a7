//广告类型
public enum enAdType
{
    /// <summary>
    /// Each type is set up once per AdController, and the tests show that a repeat is refused.
    /// </summary>
    Banner,
    Rewarded
}
