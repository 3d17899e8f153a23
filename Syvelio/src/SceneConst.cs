/// <summary>
/// Scene name strings kept as constants so every caller shares one spelling.
/// </summary>
public class SceneConst
{
	public const string LOGIN = "login";
	public const string MAIN_GAME_LOAD = "mainGameLoad";
	public const string WORLD = "worldTer";
}
