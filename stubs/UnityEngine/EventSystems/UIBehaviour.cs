// Stand-in for uGUI's UIBehaviour: the base of the UI components, a MonoBehaviour whose engine messages
// are overridable and which knows whether it is active.
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void OnEnable() { }
        protected virtual void OnDisable() { }

        public virtual bool IsActive() { return isActiveAndEnabled; }
    }
}
