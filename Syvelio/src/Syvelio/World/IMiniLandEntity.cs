namespace Syvelio.World
{
    /// <summary>
    /// An entity kept by a WorldMiniLand tile, keyed by type and id.
    /// </summary>
    public interface IMiniLandEntity
    {
        WorldEntityType EntityType { get; }
        uint ID { get; }
        CPoint MiniCoord { get; }
        void Attach();
        void Detach();
        void UpdateMapEntity();
    }
}
