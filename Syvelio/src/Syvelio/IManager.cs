namespace Syvelio
{
    /// <summary>
    /// 可清理的管理器: 切换账号/重登时由 ManagerClearState 调用 Clear
    /// </summary>
    public interface IManager
    {
        void Clear();
    }
}
