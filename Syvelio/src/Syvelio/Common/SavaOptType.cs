namespace Syvelio.Common
{
    /// <summary>
    /// 本地存储方式, LocalSystemSaveData 的 opt 参数按此转换
    /// </summary>
    public enum SavaOptType
    {
        PlayerPrefs = 0,
    }
}
