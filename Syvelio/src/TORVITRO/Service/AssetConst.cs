/*
 * Shared folder and listing names used to build asset paths.
 */
namespace TORVITRO.Service
{
    class AssetConst
    {
        public const string Folder = "Assets/";
        public const string ConfigFile = "assets.txt";
    }
}
