// Stand-in for Unity's GameObject (not the real engine): a named holder of components with a Transform, activation and messages by name.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform tr;
        internal bool active = true;
        internal bool dontDestroy;
        // Part of a prefab asset (from Resources.Load): not in the scene, so it receives no messages.
        internal bool isPrefab;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            isPrefab = Serializer.building > 0;
            tr = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            tr.go = this;
            this.components.Add(tr);
            if (!isPrefab)
            {
                EngineLoop.objects.Add(this);
            }
            foreach (Type t in components)
            {
                AddComponent(t);
            }
        }

        public Transform transform => tr;
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (tr.parentT == null || tr.parentT.go.activeInHierarchy);
        // Active in the scene: the state in which components receive messages.
        internal bool live => activeInHierarchy && !isPrefab;

        public void SetActive(bool value)
        {
            if (active != value)
            {
                bool was = live;
                active = value;
                EngineLoop.Propagate(this, was);
            }
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform))
                {
                    UseRectTransform();
                }
                return GetComponent(type);
            }
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type need in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                {
                    if (need != null && GetComponent(need) == null)
                    {
                        AddComponent(need);
                    }
                }
            }
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            if (c is MonoBehaviour mb && live)
            {
                mb.Wake();
            }
            return c;
        }

        // As in Unity, adding a RectTransform replaces the plain Transform in place.
        void UseRectTransform()
        {
            if (tr is RectTransform)
            {
                return;
            }
            var rt = new RectTransform { go = this, parentT = tr.parentT, lp = tr.lp, lr = tr.lr, ls = tr.ls };
            rt.children.AddRange(tr.children);
            rt.children.ForEach(k => k.parentT = rt);
            if (tr.parentT != null)
            {
                tr.parentT.children[tr.parentT.children.IndexOf(tr)] = rt;
            }
            tr.destroyed = true;
            components[0] = tr = rt;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));

        public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();

        public Component[] GetComponents(Type type) => components.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray();

        public T GetComponentInChildren<T>(bool includeInactive = false) => Below(includeInactive).SelectMany(g => g.GetComponents<T>()).FirstOrDefault();

        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) => Below(includeInactive).SelectMany(g => g.GetComponents(type)).ToArray();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Below(includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray();

        // This object and its descendants, depth first; inactive ones are skipped unless asked for.
        IEnumerable<GameObject> Below(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                yield break;
            }
            yield return this;
            foreach (Transform child in tr.children.ToArray())
            {
                foreach (GameObject g in child.go.Below(includeInactive))
                {
                    yield return g;
                }
            }
        }

        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            if (activeInHierarchy)
            {
                foreach (Component c in components.ToArray())
                {
                    received |= c is MonoBehaviour && Messages.Send(c, methodName, new[] { value });
                }
            }
            if (!received)
            {
                Debug.LogError($"SendMessage {methodName} has no receiver!");
            }
        }

        // Finds an active object by name.
        public static GameObject Find(string name)
        {
            // Compares the whole name only, so a name such as "Parent/Child" finds nothing here,
            // whereas Unity's GameObject.Find follows a name containing '/' as a path down the
            // hierarchy.
            foreach (GameObject g in EngineLoop.objects.ToArray())
            {
                if (g.name == name && g.activeInHierarchy)
                {
                    return g;
                }
            }
            return null;
        }
    }
}
