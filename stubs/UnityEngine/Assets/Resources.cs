
namespace UnityEngine
{
    public static class Resources
    {
        // Nothing is held that the game could still reach, so there is nothing to free: the operation completes.
        public static AsyncOperation UnloadUnusedAssets()
        {
            var op = new AsyncOperation();
            EngineHost.Post(op.Complete);
            return op;
        }
    }
}
