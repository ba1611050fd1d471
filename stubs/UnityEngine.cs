// Stand-in for the Unity engine, which can't be had here: the members that src/ calls, and one frame
// step for the host. Images are decoded with StbImageSharp; nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using StbImageSharp;

namespace UnityEngine
{
    /// <summary>Base of every engine object.</summary>
    public class Object
    {
        public string name { get; set; }

        /// <summary>Destroying a GameObject calls OnDestroy on its components and takes it out of the frames.</summary>
        public static void Destroy(Object obj)
        {
            (obj as GameObject)?.Destroy();
        }

        /// <summary>No scene is ever unloaded here, so every object already outlives scene loads.</summary>
        public static void DontDestroyOnLoad(Object target) { }
    }

    /// <summary>A part of a GameObject.</summary>
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
    }

    /// <summary>A scripted component: the engine calls its Awake, Update and OnDestroy when it declares them.</summary>
    public class MonoBehaviour : Component { }

    /// <summary>An object in the scene, holding components.</summary>
    public sealed class GameObject : Object
    {
        /// <summary>The objects not destroyed yet, in creation order.</summary>
        private static readonly List<GameObject> Live = new List<GameObject>();
        private readonly List<Component> _components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            Live.Add(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>Creates the component and calls its Awake at once, as the engine does.</summary>
        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            component.name = name;
            _components.Add(component);
            Send(component, "Awake");
            return component;
        }

        public T GetComponent<T>() where T : class => _components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() where T : class => _components.OfType<T>().ToArray();

        internal void Destroy()
        {
            if (!Live.Remove(this)) return;
            foreach (var component in _components.ToArray()) Send(component, "OnDestroy");
        }

        /// <summary>One frame: Update on every component of every live object that declares it.</summary>
        internal static void UpdateAll()
        {
            foreach (var go in Live.ToArray())
                foreach (var component in go._components.ToArray()) Send(component, "Update");
        }

        private static void Send(Component component, string message)
        {
            component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)?.Invoke(component, null);
        }
    }

    /// <summary>The host's frame step.</summary>
    public static class PlayerLoop
    {
        /// <summary>One frame in which these keys go down.</summary>
        public static void Step(params KeyCode[] keysDown)
        {
            Input.KeysDown.UnionWith(keysDown);
            try { GameObject.UpdateAll(); }
            finally { Input.KeysDown.Clear(); }
        }
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> KeysDown = new HashSet<KeyCode>();

        /// <summary>True only in the frame in which the key went down.</summary>
        public static bool GetKeyDown(KeyCode key) => KeysDown.Contains(key);
    }

    public enum KeyCode
    {
        None = 0,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
    }

    /// <summary>Data assets, made by CreateInstance rather than by a constructor.</summary>
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    public enum FilterMode { Point, Bilinear, Trilinear }

    public enum TextureFormat { RGBA32 }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
        public FilterMode filterMode { get; set; }
    }

    /// <summary>A texture whose pixels are kept in memory, bottom row first.</summary>
    public class Texture2D : Texture
    {
        private Color[] _pixels;

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            Resize(width, height);
        }

        internal void Resize(int newWidth, int newHeight)
        {
            width = newWidth;
            height = newHeight;
            _pixels = new Color[newWidth * newHeight];
        }

        public void SetPixels(Color[] colors) => colors.CopyTo(_pixels, 0);

        public void SetPixel(int x, int y, Color color) => _pixels[y * width + x] = color;

        /// <summary>Would upload the pixels to the graphics card; there is none here.</summary>
        public void Apply() { }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture };
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public static Vector3 zero => new Vector3();
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class ImageConversion
    {
        /// <summary>Decodes PNG or JPG bytes into the texture, which takes the image's size; false when they don't decode.</summary>
        public static bool LoadImage(Texture2D tex, byte[] data)
        {
            ImageResult image;
            try
            {
                image = ImageResult.FromMemory(data, ColorComponents.RedGreenBlueAlpha);
            }
            catch (Exception)
            {
                return false;
            }
            tex.Resize(image.Width, image.Height);
            for (int y = 0; y < image.Height; y++)
            {
                for (int x = 0; x < image.Width; x++)
                {
                    // The image's rows run top down, the texture's bottom up.
                    int i = ((image.Height - 1 - y) * image.Width + x) * 4;
                    tex.SetPixel(x, y, new Color(image.Data[i] / 255f, image.Data[i + 1] / 255f, image.Data[i + 2] / 255f, image.Data[i + 3] / 255f));
                }
            }
            return true;
        }
    }

    public static class Resources
    {
        /// <summary>The texture in Resources/&lt;path&gt;.png under the game folder, else null.</summary>
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(Directory.GetCurrentDirectory(), "Resources", path + ".png");
            if (!typeof(T).IsAssignableFrom(typeof(Texture2D)) || !File.Exists(file)) return null;
            var texture = new Texture2D(2, 2, TextureFormat.RGBA32, false) { name = path };
            return ImageConversion.LoadImage(texture, File.ReadAllBytes(file)) ? texture as T : null;
        }
    }
}
