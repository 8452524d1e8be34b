// Stand-in for Unity's smaller engine types (not the real engine): Debug, Application, Shader, inspector attributes, Sprite, renderers, Material, TextMesh, Camera, CanvasGroup.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Debug
    {
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
        public static void LogException(Exception exception) => LogError(exception);
    }

    public static class Application
    {
        static string dataPath;

        // Not settable in Unity: the host and tests choose the save folder (default ./save).
        public static string persistentDataPath
        {
            get => Directory.CreateDirectory(dataPath ??= Path.GetFullPath("save")).FullName;
            set => dataPath = value;
        }

        // Not a Unity API: set by Quit, for the host to stop.
        public static bool isQuitRequested { get; set; }

        public static void Quit()
        {
            EngineLoop.SendToAll("OnApplicationQuit");
            isQuitRequested = true;
        }
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, float> globals = new Dictionary<string, float>();

        public static void SetGlobalInt(string name, int value) => globals[name] = value;
        public static void SetGlobalFloat(string name, float value) => globals[name] = value;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public readonly string header;
        public HeaderAttribute(string header) => this.header = header;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        public readonly string tooltip;
        public TooltipAttribute(string tooltip) => this.tooltip = tooltip;
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string menuName { get; set; }
    }

    // Honoured by AddComponent: the named components are added first when missing.
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1, m_Type2;

        public RequireComponent(Type requiredComponent, Type requiredComponent2 = null, Type requiredComponent3 = null)
        {
            m_Type0 = requiredComponent;
            m_Type1 = requiredComponent2;
            m_Type2 = requiredComponent3;
        }
    }

    // Art is not part of this build: a sprite is only its name.
    public sealed class Sprite : Object
    {
        public Sprite(string name) => this.name = name;
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public Material(Shader shader) => name = shader?.name ?? "Material";

        public Material(Material source)
        {
            name = source.name;
            foreach (KeyValuePair<string, Color> c in source.colors)
            {
                colors[c.Key] = c.Value;
            }
        }

        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        // A colour never set reads as white, the default tint of Unity's shaders.
        public Color GetColor(string name) => colors.TryGetValue(name, out Color c) ? c : Color.white;
        public void SetColor(string name, Color value) => colors[name] = value;
    }

    public class Renderer : Component
    {
        [SerializeField] Material shared;
        [NonSerialized] bool ownMaterial;

        // As in Unity, the first read gives this renderer its own copy of the material.
        public Material material
        {
            get
            {
                if (!ownMaterial)
                {
                    shared = shared != null ? new Material(shared) : new Material((Shader)null);
                    ownMaterial = true;
                }
                return shared;
            }
            set
            {
                shared = value;
                ownMaterial = true;
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public bool flipY { get; set; }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class TextMesh : Component
    {
        public Color color { get; set; } = Color.white;
    }

    public class Camera : Behaviour
    {
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
    }
}
