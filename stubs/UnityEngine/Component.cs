// Stand-in for Unity's Component and Behaviour: a part of a GameObject, with the lookups that forward to it,
// and for behaviours the enabled flag with its OnEnable/OnDisable messages.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        GameObject m_GameObject;

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject != null ? m_GameObject.transform : null; } }
        public override string name { get { return m_GameObject != null ? m_GameObject.name : base.name; } set { if (m_GameObject != null) m_GameObject.name = value; else base.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

        internal virtual void Attach(GameObject go)
        {
            m_GameObject = go;
            go.m_Components.Add(this);
        }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
        public Component GetComponentInParent(Type type) { return gameObject.GetComponentInParent(type); }
        public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }

        internal override void DestroyNow()
        {
            if (m_Destroyed) return;
            // Destroying a Transform here destroys its whole GameObject, whereas Unity refuses to
            // destroy a Transform and logs an error.
            if (this is Transform && m_GameObject != null && !m_GameObject.m_Destroying) { m_GameObject.DestroyNow(); return; }
            OnDestroying();
            m_Destroyed = true;
            if (m_GameObject != null) m_GameObject.m_Components.Remove(this);
        }

        internal virtual void OnDestroying() { }
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;
        internal bool m_Awoken;
        internal bool m_IsEnabledState;
        internal bool m_Started;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (gameObject == null || !gameObject.activeInHierarchy || !m_Awoken) return;
                if (value) Enable(); else Disable();
            }
        }
        public bool isActiveAndEnabled { get { return m_Enabled && gameObject != null && gameObject.activeInHierarchy && !m_Destroyed; } }

        internal void ActivateFromGameObject()
        {
            if (m_Destroyed) return;
            if (!m_Awoken)
            {
                m_Awoken = true;
                OnAwake();
                if (m_Destroyed || !gameObject.activeInHierarchy) return;
            }
            if (m_Enabled) Enable();
        }

        internal void DeactivateFromGameObject()
        {
            if (m_IsEnabledState) Disable();
            OnDeactivated();
        }

        void Enable()
        {
            if (m_IsEnabledState) return;
            m_IsEnabledState = true;
            EngineHost.Register(this);
            OnEnabled();
        }

        void Disable()
        {
            if (!m_IsEnabledState) return;
            m_IsEnabledState = false;
            EngineHost.Unregister(this);
            OnDisabled();
        }

        internal override void OnDestroying()
        {
            if (m_IsEnabledState) Disable();
            OnDeactivated();
            if (m_Awoken) OnDestroyed();
        }

        internal virtual void OnAwake() { }
        internal virtual void OnEnabled() { }
        internal virtual void OnDisabled() { }
        internal virtual void OnDeactivated() { }
        internal virtual void OnDestroyed() { }
        internal virtual void OnStart() { }
        internal virtual void OnUpdate() { }
        internal virtual void OnFixedUpdate() { }
        internal virtual void OnLateUpdate() { }
        internal virtual void OnQuit() { }
    }
}
