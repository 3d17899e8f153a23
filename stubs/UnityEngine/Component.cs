// Stand-in for Unity's Component and Behaviour: a part of a GameObject, with the lookups that forward to it,
// and for behaviours the enabled flag with its OnEnable/OnDisable messages.
using System;
using System.Collections.Generic;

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

        public bool CompareTag(string t) { return gameObject.tag == t; }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public Component GetComponent(string type) { return gameObject.GetComponent(type); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
        public Component[] GetComponents(Type type) { return gameObject.GetComponents(type); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return gameObject.GetComponentInChildren<T>(includeInactive); }
        public Component GetComponentInChildren(Type type) { return gameObject.GetComponentInChildren(type); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> result) { gameObject.GetComponentsInChildren(includeInactive, result); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return gameObject.GetComponentsInChildren(type, includeInactive); }
        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
        public Component GetComponentInParent(Type type) { return gameObject.GetComponentInParent(type); }
        public T[] GetComponentsInParent<T>(bool includeInactive = false) { return gameObject.GetComponentsInParent<T>(includeInactive); }
        public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { gameObject.SendMessage(methodName, value, options); }
        public void SendMessage(string methodName, SendMessageOptions options) { gameObject.SendMessage(methodName, options); }
        public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { gameObject.BroadcastMessage(methodName, parameter, options); }

        internal override void DestroyNow()
        {
            if (m_Destroyed) return;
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
