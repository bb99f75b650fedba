/// <summary>
/// Holds the web addresses the game can open, as compile-time string constants.
/// </summary>
public static class AppConst {

    public const string TaptapUrl = "https://www.taptap.com/";
    public const string weiboUrl = "https://weibo.com/";
    public const string LikeUrl = "https://www.taptap.com/review";
    public const string MoreGameUrl = "https://www.taptap.com/developer";
}
