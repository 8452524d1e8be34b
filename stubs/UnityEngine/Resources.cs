// Stand-in for Unity's Resources, TextAsset, ScriptableObject and its serialization (not the real engine): files under Resources.RootPath; prefabs from JSON views or a class name; Instantiate's copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Serialization;

#pragma warning disable SYSLIB0050 // NonSerialized and Serializable flags are what Unity's serialization honours

namespace UnityEngine
{
    public static class Resources
    {
        // Not a Unity API: the folder the assets are read from.
        public static string RootPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path, Type systemTypeInstance) => Serializer.Load(path, systemTypeInstance);
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) => this.text = text;

        public string text { get; }
        public override string ToString() => text;
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// Activator only runs the constructor here, so no Awake or OnEnable is called on the new
        /// object, whereas Unity's CreateInstance calls both.
        /// </summary>
        public static ScriptableObject CreateInstance(Type type) => (ScriptableObject)Activator.CreateInstance(type, true);
    }

    static class Serializer
    {
        // While above zero, new GameObjects are prefab parts: outside the scene, no messages.
        internal static int building;
        const int MaxFillDepth = 3;
        static readonly Assembly stubs = typeof(Object).Assembly;
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static readonly Dictionary<Type, FieldInfo[]> copied = new Dictionary<Type, FieldInfo[]>(), serialized = new Dictionary<Type, FieldInfo[]>();
        static Dictionary<string, Type> componentTypes;
        static int assemblyCount;
        static readonly JsonDocumentOptions docOptions = new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };
        static readonly JsonSerializerOptions json = new JsonSerializerOptions
        {
            IncludeFields = true,
            PropertyNameCaseInsensitive = true,
            ReadCommentHandling = JsonCommentHandling.Skip,
            AllowTrailingCommas = true,
            Converters = { new JsonStringEnumConverter() },
        };

        internal static void ClearCache() => cache.Clear();

        internal static Object Load(string path, Type type)
        {
            string key = type.FullName + "|" + path;
            if (!cache.TryGetValue(key, out Object found) || !found)
            {
                found = LoadFile(path, type);
                if (found)
                {
                    cache[key] = found;
                }
            }
            return found;
        }

        static Object LoadFile(string path, Type type)
        {
            string file = Path.Combine(Resources.RootPath, path), name = Path.GetFileName(path);
            if (type == typeof(GameObject))
            {
                return BuildPrefab(file + ".json", name);
            }
            if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                if (type.IsAbstract || !File.Exists(file + ".json"))
                {
                    return null;
                }
                ScriptableObject so = ScriptableObject.CreateInstance(type);
                so.name = name;
                using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file + ".json"), docOptions))
                {
                    FillFromJson(so, doc.RootElement);
                }
                return so;
            }
            if (type.IsAssignableFrom(typeof(TextAsset)))
            {
                // Only these four extensions are tried, in this order, so a .txt file wins over a
                // .json of the same name; Unity also reads text assets from other extensions such
                // as .xml, .html and .yaml.
                foreach (string ext in new[] { ".txt", ".csv", ".json", ".bytes" })
                {
                    if (File.Exists(file + ext))
                    {
                        return new TextAsset(File.ReadAllText(file + ext)) { name = name };
                    }
                }
            }
            // Any type other than GameObject, a ScriptableObject or one that a TextAsset can be
            // assigned to gives null here, so sprites, textures and audio clips never load; Unity
            // returns such assets when they exist.
            return null;
        }

        // Fields by name (any access, case ignored), values read by System.Text.Json.
        internal static void FillFromJson(object target, JsonElement e)
        {
            foreach (JsonProperty p in e.EnumerateObject())
            {
                for (Type t = target.GetType(); t != null; t = t.BaseType)
                {
                    FieldInfo f = t.GetField(p.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly | BindingFlags.IgnoreCase);
                    if (f != null)
                    {
                        f.SetValue(target, p.Value.Deserialize(f.FieldType, json));
                        break;
                    }
                }
            }
        }

        // ---- Prefabs ----

        static GameObject BuildPrefab(string viewFile, string name)
        {
            bool hasView = File.Exists(viewFile);
            Type own = hasView ? null : ComponentType(name);
            if (!hasView && (own == null || !typeof(MonoBehaviour).IsAssignableFrom(own)))
            {
                return null;
            }
            building++;
            try
            {
                GameObject go;
                if (hasView)
                {
                    using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(viewFile), docOptions))
                    {
                        go = MakeView(doc.RootElement, name);
                    }
                }
                else
                {
                    go = new GameObject(name, typeof(RectTransform), own);
                }
                FillTree(go, 0);
                return go;
            }
            finally
            {
                building--;
            }
        }

        // {"name": .., "active": true, "components": ["TypeName", ..], "children": [ {..}, .. ]}
        static GameObject MakeView(JsonElement e, string name)
        {
            var go = new GameObject(e.TryGetProperty("name", out JsonElement n) ? n.GetString() : name, typeof(RectTransform));
            if (e.TryGetProperty("active", out JsonElement a))
            {
                go.active = a.GetBoolean();
            }
            if (e.TryGetProperty("components", out JsonElement cs))
            {
                foreach (JsonElement c in cs.EnumerateArray())
                {
                    Type t = ComponentType(c.GetString());
                    if (t == null)
                    {
                        Debug.LogError($"Prefab {name}: no component type named {c.GetString()}");
                    }
                    else if (go.GetComponent(t) == null)
                    {
                        go.AddComponent(t);
                    }
                }
            }
            if (e.TryGetProperty("children", out JsonElement kids))
            {
                foreach (JsonElement k in kids.EnumerateArray())
                {
                    MakeView(k, "GameObject").tr.SetParent(go.tr, false);
                }
            }
            return go;
        }

        // A component type by full name, else by short name: global namespace first, then UnityEngine.*.
        internal static Type ComponentType(string name)
        {
            Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
            if (componentTypes == null || assemblies.Length != assemblyCount)
            {
                assemblyCount = assemblies.Length;
                Type[] all = assemblies
                    .Where(a => a == stubs || a.GetReferencedAssemblies().Any(r => r.Name == stubs.GetName().Name))
                    .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } })
                    .Where(t => typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters)
                    .OrderBy(t => t.Namespace == null ? 0 : t.Namespace.StartsWith("UnityEngine") ? 1 : 2).ToArray();
                componentTypes = new Dictionary<string, Type>();
                foreach (Type t in all)
                {
                    componentTypes.TryAdd(t.FullName, t);
                }
                foreach (Type t in all)
                {
                    componentTypes.TryAdd(t.Name, t);
                }
            }
            return componentTypes.TryGetValue(name, out Type found) ? found : null;
        }

        static void FillTree(GameObject go, int depth)
        {
            Transform[] kids = go.tr.children.ToArray();
            foreach (Component c in go.components.ToArray())
            {
                foreach (FieldInfo f in SerializedFields(c.GetType()))
                {
                    // Unity leaves a reference that the prefab does not assign as null. Here every
                    // null Object field of the game's components is filled, first with the nearest
                    // descendant named like the field, else with a blank placeholder nested at
                    // most MaxFillDepth levels deep.
                    if (typeof(Object).IsAssignableFrom(f.FieldType) && (Object)f.GetValue(c) == null)
                    {
                        Object value = Bind(c.transform, f) ?? Blank(c, f, depth);
                        if (value != null)
                        {
                            f.SetValue(c, value);
                        }
                    }
                }
            }
            foreach (Transform k in kids)
            {
                FillTree(k.go, depth);
            }
        }

        // The nearest descendant named like the field.
        static Object Bind(Transform root, FieldInfo f)
        {
            var queue = new Queue<Transform>(root.children);
            while (queue.Count > 0)
            {
                Transform t = queue.Dequeue();
                if (t.name == f.Name)
                {
                    return As(t.go, f.FieldType);
                }
                foreach (Transform k in t.children)
                {
                    queue.Enqueue(k);
                }
            }
            return null;
        }

        static Object As(GameObject go, Type type)
        {
            if (type == typeof(GameObject))
            {
                return go;
            }
            if (!typeof(Component).IsAssignableFrom(type))
            {
                return null;
            }
            return go.GetComponent(type) ?? (type.IsAbstract ? null : go.AddComponent(type));
        }

        // A blank object of the field's type, inside its own holder under the owner.
        static Object Blank(Component owner, FieldInfo f, int depth)
        {
            Type type = f.FieldType;
            if (type == typeof(Sprite))
            {
                return new Sprite(f.Name);
            }
            if (type != typeof(GameObject) && (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract))
            {
                return null;
            }
            var holder = new GameObject(f.Name + "Holder", typeof(RectTransform));
            holder.tr.SetParent(owner.transform, false);
            var go = new GameObject(f.Name, typeof(RectTransform));
            go.tr.SetParent(holder.tr, false);
            Object value = As(go, type);
            if (value is MonoBehaviour && depth < MaxFillDepth)
            {
                FillTree(go, depth + 1);
            }
            return value;
        }

        // Public or [SerializeField] instance fields of the game's own classes.
        static FieldInfo[] SerializedFields(Type type)
        {
            if (!serialized.TryGetValue(type, out FieldInfo[] fields))
            {
                var list = new List<FieldInfo>();
                for (Type t = type; t != null && t.Assembly != stubs; t = t.BaseType)
                {
                    list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(f => !f.IsNotSerialized && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField)))));
                }
                serialized[type] = fields = list.ToArray();
            }
            return fields;
        }

        // ---- Instantiate ----

        internal static Object Clone(Object original)
        {
            if (!original)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            // Only a GameObject can be cloned here, because any other Object fails this cast;
            // Unity's Instantiate also accepts a component or a ScriptableObject.
            GameObject src = (GameObject)original;
            building++;
            GameObject go;
            try
            {
                go = CloneTree(src, map);
            }
            finally
            {
                building--;
            }
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component c)
                {
                    CopyFields(c, pair.Value, map);
                }
            }
            go.name = src.name + "(Clone)";
            IntoScene(go);
            EngineLoop.Propagate(go, false);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, src.tr is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes) { active = src.active };
            map[src] = go;
            map[src.tr] = go.tr;
            foreach (Component c in src.components.Skip(1).Where(c => !c.destroyed))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.go = go;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in src.tr.children)
            {
                CloneTree(child.go, map).tr.SetParent(go.tr, false);
            }
            return go;
        }

        static void IntoScene(GameObject go)
        {
            go.isPrefab = false;
            EngineLoop.objects.Add(go);
            go.tr.children.ForEach(c => IntoScene(c.go));
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth = 0)
        {
            foreach (FieldInfo f in CopiedFields(from.GetType()))
            {
                f.SetValue(to, Copy(f.GetValue(from), map, depth));
            }
        }

        // What Unity's serialization copies: references inside the copied tree point to the copies,
        // lists, arrays and [Serializable] classes are copied deeply, other assets are shared.
        static object Copy(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null || v is string || v.GetType().IsValueType)
            {
                return v;
            }
            if (v is Object o)
            {
                return map.TryGetValue(o, out Object m) ? m : o;
            }
            if (depth > 10)
            {
                return null;
            }
            if (v is Array a)
            {
                Array r = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    r.SetValue(Copy(a.GetValue(i), map, depth + 1), i);
                }
                return r;
            }
            if (v is IList list)
            {
                var r = (IList)New(v.GetType());
                foreach (object x in list)
                {
                    r.Add(Copy(x, map, depth + 1));
                }
                return r;
            }
            object copy = New(v.GetType());
            CopyFields(v, copy, map, depth + 1);
            return copy;
        }

        static object New(Type t) => t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
            ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);

        static FieldInfo[] CopiedFields(Type type)
        {
            if (!copied.TryGetValue(type, out FieldInfo[] fields))
            {
                var list = new List<FieldInfo>();
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                {
                    list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(f => !f.IsNotSerialized && !f.IsInitOnly && Serializable(f.FieldType)
                            && (f.IsPublic || t.Assembly == stubs || f.IsDefined(typeof(SerializeField)))));
                }
                copied[type] = fields = list.ToArray();
            }
            return fields;
        }

        /// <summary>
        /// Unity copies only [Serializable] structs and no nested list or array such as
        /// List&lt;int[]&gt;. Here any value type is copied as it stands, and one-dimensional
        /// arrays and Lists of such types are accepted recursively.
        /// </summary>
        static bool Serializable(Type t) => t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
            || (t.IsArray && t.GetArrayRank() == 1 && Serializable(t.GetElementType()))
            || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]))
            || (!t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly && (t.Attributes & TypeAttributes.Serializable) != 0);
    }
}
