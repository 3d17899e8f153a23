namespace GG.ServiceFramework
{
    /// <summary>
    /// A service hosted by ServiceCenter: found by Id, started once with its runner, pulsed every frame
    /// and terminated when the center goes away.
    /// </summary>
    public interface IService
    {
        string Id { get; }

        void Run(IServiceRunner pRunner);

        void Pulse(float pDelta);

        void Terminate();
    }
}
