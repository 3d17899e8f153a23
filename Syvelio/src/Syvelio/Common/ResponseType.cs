namespace Syvelio.Common
{
    /// <summary>
    /// 服务器入口返回的 resp_type: All 与 EntryStatus 对应请求的 reqtype "1" / "2"; 缺省(0)为错误
    /// </summary>
    public enum ResponseType
    {
        All = 1,
        EntryStatus = 2,
        ForceRefresh = 3,
    }
}
