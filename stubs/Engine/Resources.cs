// Stand-in for UnityEngine.Resources, TextAsset and Texture: loads from Player.ResourcesPath (prefab text files, texts, blank textures).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] data;
        internal TextAsset(byte[] bytes) { data = bytes; }
        public string text { get { return new UTF8Encoding(false).GetString(data).TrimStart('\uFEFF'); } }
        public override string ToString() { return text; }
    }

    // A blank placeholder texture (no art here).
    public class Texture : Object
    {
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static readonly string[] textKinds = { ".txt", ".xml", ".csv", ".json", ".bytes", ".html", ".htm", ".yaml" };
        static readonly string[] imageKinds = { ".png", ".jpg", ".jpeg", ".tga", ".psd" };

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static Object Load(string path, Type systemTypeInstance)
        {
            path = path.Replace('\\', '/').Trim('/');
            if (cache.TryGetValue(path, out Object found) && found && systemTypeInstance.IsInstanceOfType(found)) return found;
            Object asset = Find(path, systemTypeInstance);
            if (asset != null) cache[path] = asset;
            return asset;
        }

        static Object Find(string path, Type type)
        {
            string basePath = Path.Combine(Player.ResourcesPath, path);
            string name = Path.GetFileName(path);
            if (type.IsAssignableFrom(typeof(GameObject)) && File.Exists(basePath + ".prefab"))
                return Prefab.Parse(File.ReadAllLines(basePath + ".prefab", Encoding.UTF8), path);
            if (type.IsAssignableFrom(typeof(TextAsset)))
                foreach (string ext in textKinds)
                    if (File.Exists(basePath + ext)) return new TextAsset(File.ReadAllBytes(basePath + ext)) { name = name };
            if (type.IsAssignableFrom(typeof(Texture)))
            {
                bool file = imageKinds.Any(ext => File.Exists(basePath + ext));
                bool textureFolder = path.Split('/').Reverse().Skip(1).Any(d => d.IndexOf("Texture", StringComparison.OrdinalIgnoreCase) >= 0);
                // Asking for exactly Texture gives a blank Texture even with no file at the path,
                // as does any path below a folder whose name contains "Texture"; Unity gives null
                // for a missing asset.
                if (file || textureFolder || type == typeof(Texture)) return new Texture { name = name };
            }
            return null;
        }

        /// <summary>
        /// Frees nothing and is done at once, unlike Unity.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { done = true }; }
    }
}
