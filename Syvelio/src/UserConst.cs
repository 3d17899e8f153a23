/// <summary>
/// Key strings for stored login data, audio settings and effect settings.
/// </summary>
public class UserConst
{
	/// <summary>
	/// The stored text differs from the constant name here and for TOKEN, so search by value when
	/// tracing saved data.
	/// </summary>
	public const string OPENID = "USER_ID";
	public const string TOKEN = "USER_PWD";
	public const string SERVER = "SERVER";
    public const string ACCOUNT_TYPE = "ACCOUNT_TYPE";
    public const string ACCOUNT = "USER_ACCOUNT";
    public const string PASSWORD = "USER_PASSWORD";
    public const string MUSIC_ACTIVE    =   "MUSIC_ACTIVE";
    public const string MUSIC_VOLUME    =   "MUSIC_VOLUME";
    public const string FX_ACTIVE       =   "FX_ACTIVE";
    public const string FX_VOLUME       =   "FX_VOLUME";
    public const string FX_QUALITY_LEVEL    =   "FX_QUALITY_LEVEL";
	public const string GAME_PARAM_CONTENT = "GAME_PARAM_CONTENT";
}
