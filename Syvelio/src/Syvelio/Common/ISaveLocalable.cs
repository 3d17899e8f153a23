/*
 * Contract for one local storage backend, tagged by OptType: read, write and remove values by key,
 * then save or delete the whole store.
 */
namespace Syvelio.Common
{
    /// <summary>
    /// 一种本地存储方式: 按 key 读写删除数据, 并把数据写到本地或整个删除
    /// </summary>
    public interface ISaveLocalable
    {
        SavaOptType OptType { get; }

        void SetData(string key, string value);

        string GetData(string key);

        bool RemoveData(string key);

        void SavaFileToLocal();

        void DeleteFileToLocal();
    }
}
