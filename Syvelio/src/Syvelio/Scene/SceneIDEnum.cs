namespace Syvelio.Scene
{
    /// <summary>
    /// 场景ID
    /// </summary>
    public enum SceneIDEnum
    {
        World,
        Home,
        Attack,
    }
}
