// Stand-in for UnityEngine.GameObject (Unity engine): components, activity, tag and layer, Find.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true;
        internal bool m_IsAsset;
        internal int m_Scene;
        string m_Tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            m_Name = name;
            m_IsAsset = EngineLoop.s_CreatingAssets > 0;
            if (!m_IsAsset)
            {
                m_Scene = SceneManagement.SceneManager.GetActiveScene().handle;
                EngineLoop.s_GameObjects.Add(this);
            }
            Attach(new Transform());
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (var type in components) AddComponent(type);
        }

        public Transform transform { get { return m_Transform; } }
        public bool activeSelf { get { return m_ActiveSelf; } }
        public bool activeInHierarchy { get { return !m_IsAsset && ActiveChain; } }
        /// <summary>
        /// Any int is kept here, while Unity accepts only layers 0 to 31 and logs an error for any
        /// other value.
        /// </summary>
        public int layer { get; set; }

        internal bool ActiveChain
        {
            get { return m_ActiveSelf && (m_Transform.m_Parent == null || m_Transform.m_Parent.m_GameObject.ActiveChain); }
        }

        public string tag
        {
            get { return m_Tag; }
            // Any string is stored here, and null or empty becomes "Untagged"; Unity instead
            // rejects a tag that is not defined in its tag list.
            set { m_Tag = string.IsNullOrEmpty(value) ? "Untagged" : value; }
        }

        /// <summary>
        /// Compares strings only, so a tag that is not defined just gives false, whereas Unity also
        /// logs an error for it.
        /// </summary>
        public bool CompareTag(string tag) { return m_Tag == tag; }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            m_ActiveSelf = value;
            EngineLoop.RefreshTree(this);
        }

        internal void Attach(Component component)
        {
            component.m_GameObject = this;
            var t = component as Transform;
            if (t != null)
            {
                if (m_Transform != null) m_Components.Remove(m_Transform);
                m_Transform = t;
                m_Components.Insert(0, t);
            }
            else m_Components.Add(component);
            var mb = component as MonoBehaviour;
            if (mb != null) EngineLoop.s_Behaviours.Add(mb);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        // Adds required components first; a RectTransform replaces the plain Transform. Serialized fields get Unity's
        // non-null defaults. Awake/OnEnable run now when active.
        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var type in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                    if (type != null && GetComponent(type) == null) AddComponent(type);
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                if (componentType.IsInstanceOfType(m_Transform)) return m_Transform;
                m_Transform.ReplaceWith((Transform)Activator.CreateInstance(componentType, true));
                return m_Transform;
            }
            var component = (Component)Activator.CreateInstance(componentType, true);
            Cloner.FillNulls(component, 0);
            Attach(component);
            var mb = component as MonoBehaviour;
            if (mb != null) EngineLoop.Refresh(mb);
            return component;
        }

        public Component GetComponent(Type type)
        {
            foreach (var c in m_Components)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public Component GetComponent(string type)
        {
            foreach (var c in m_Components)
                if (c.GetType().Name == type) return c;
            return null;
        }

        public T GetComponent<T>()
        {
            foreach (var c in m_Components)
                if (c is T) return (T)(object)c;
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (var c in m_Components)
                if (c is T) list.Add((T)(object)c);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            var all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        // Depth first, this object first; inactive objects only when asked.
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            CollectInChildren(this, includeInactive, list);
            return list.ToArray();
        }

        static void CollectInChildren<T>(GameObject go, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !go.ActiveChain) return;
            foreach (var c in go.m_Components)
                if (c is T) list.Add((T)(object)c);
            foreach (var child in go.m_Transform.m_Children.ToArray())
                CollectInChildren(child.m_GameObject, includeInactive, list);
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        // Calls the method on every MonoBehaviour of this object that has it.
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            var received = false;
            foreach (var c in m_Components.ToArray())
            {
                var mb = c as MonoBehaviour;
                if (mb == null || mb.m_Destroyed || !Messages.Has(mb.GetType(), methodName)) continue;
                received = true;
                Messages.Invoke(mb, methodName, value, value != null, false);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!", this);
        }

        // SendMessage to this object and every active child.
        public void BroadcastMessage(string methodName)
        {
            // No error is logged when no object receives the message, whereas Unity's
            // BroadcastMessage(string) defaults to requiring a receiver.
            foreach (var go in GetComponentsInChildren<Transform>(false))
                go.m_GameObject.SendMessage(methodName, null, SendMessageOptions.DontRequireReceiver);
        }

        // By name or by path ("a/b", "/root/child"); active objects only.
        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                var parts = name.TrimStart('/').Split(new[] { '/' }, 2);
                foreach (var go in EngineLoop.s_GameObjects)
                {
                    if (go.m_Transform.m_Parent != null || go.name != parts[0] || !go.activeInHierarchy) continue;
                    var t = parts.Length > 1 ? go.m_Transform.Find(parts[1]) : go.m_Transform;
                    if (t != null && t.m_GameObject.activeInHierarchy) return t.m_GameObject;
                }
                return null;
            }
            foreach (var go in EngineLoop.s_GameObjects)
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }
    }
}
