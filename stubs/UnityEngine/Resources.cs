// Stand-in for the Unity engine: Resources.Load and the assets it returns. A file under Host.ResourcesRoot
// loads as a TextAsset; anything else is missing art and loads as a blank placeholder (an empty GameObject
// that stays out of the scene until instantiated, an AudioClip of length 0, an empty texture).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<(string, Type), Object> cache = new Dictionary<(string, Type), Object>();

        internal static void ClearCache()
        {
            cache.Clear();
        }

        public static Object Load(string path)
        {
            return Load(path, null);
        }

        // Without a type, a missing asset is a placeholder of the kind the game's paths hold: Audio/... is a
        // clip, the rest are prefabs.
        public static Object Load(string path, Type systemTypeInstance)
        {
            var key = (path, systemTypeInstance);
            if (cache.TryGetValue(key, out Object asset) && asset)
                return asset;
            asset = LoadNew(path, systemTypeInstance);
            cache[key] = asset;
            return asset;
        }

        static Object LoadNew(string path, Type type)
        {
            string file = FindFile(path);
            string name = path.Substring(path.LastIndexOf('/') + 1);
            if (file != null && (type == null || type == typeof(TextAsset) || type == typeof(Object)))
                return new TextAsset(name, File.ReadAllBytes(file));
            if (type == null)
                type = path.StartsWith("Audio/") ? typeof(AudioClip) : typeof(GameObject);
            if (type == typeof(TextAsset))
                return null;
            if (type == typeof(GameObject) || type == typeof(Object))
                return new GameObject(name, false);
            var placeholder = (Object)Activator.CreateInstance(type == typeof(Texture) ? typeof(Texture2D) : type, true);
            placeholder.name = name;
            return placeholder;
        }

        // The file whose path without extension equals the resource path.
        static string FindFile(string path)
        {
            string directory = Path.Combine(Host.ResourcesRoot, Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(directory))
                return null;
            string fileName = Path.GetFileName(path);
            string[] files = Directory.GetFiles(directory);
            Array.Sort(files, StringComparer.Ordinal);
            foreach (string file in files)
            {
                if (Path.GetFileNameWithoutExtension(file) == fileName)
                    return file;
            }
            return null;
        }
    }

    public class TextAsset : Object
    {
        readonly byte[] data;

        internal TextAsset(string name, byte[] data)
        {
            this.name = name;
            this.data = data;
        }

        public string text { get { return Encoding.UTF8.GetString(data); } }

        public byte[] bytes { get { return data; } }

        public override string ToString()
        {
            return text;
        }
    }

    public class AudioClip : Object
    {
        internal AudioClip()
        {
        }

        public float length { get { return 0f; } }
    }

    public class Texture : Object
    {
        internal Texture()
        {
        }
    }

    // Holds the bytes it was made from (a downloaded image), or none when blank.
    public class Texture2D : Texture
    {
        internal byte[] data = new byte[0];

        internal Texture2D()
        {
        }

        public byte[] EncodeToPNG()
        {
            return data;
        }
    }

    public class Shader : Object
    {
        internal Shader()
        {
        }

        public static Shader Find(string name)
        {
            return new Shader { name = name };
        }
    }

    public class Material : Object
    {
        internal Material()
        {
        }

        public Shader shader { get; set; }

        public void SetTextureOffset(string propertyName, Vector2 offset)
        {
        }
    }
}
