namespace Syvelio.Scene
{
    /// <summary>
    /// 可由 GameSceneManager 切换的场景: 大地图、主城、进攻
    /// </summary>
    public interface IScene
    {
        SceneIDEnum SceneID { get; }

        void EnterScene();

        void LevelScene();

        void EnableInput(bool enable);

        void EnableCamera(bool enable);
    }
}
