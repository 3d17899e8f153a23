/// <summary>
/// Tag name strings so callers share one spelling.
/// </summary>
public class TagConst
{
    public const string UIROOT = "UIRoot";

    public const string BigIsland = "BigIsland";
}
