// Part of a plain stand-in for the Unity engine, written from what the scripts call.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>Assets registered by the host, else a text file at Engine.ResourcesFolder/path.* as a TextAsset.</summary>
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null) return null;
            path = path.Replace('\\', '/').Trim('/');
            Object asset;
            if (registered.TryGetValue(path, out asset) && !Object.IsNull(asset))
                return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
            // Only TextAssets are loaded from files on disk here, and a request for a type that a
            // TextAsset can't be assigned to gives null. Unity's Resources.Load also loads
            // sprites, prefabs and other asset types.
            if (!systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) return null;
            var file = FindFile(path);
            if (file == null) return null;
            return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileNameWithoutExtension(file) };
        }

        static string FindFile(string path)
        {
            var folder = Engine.ResourcesFolder;
            if (string.IsNullOrEmpty(folder)) return null;
            var full = Path.Combine(folder, path);
            var dir = Path.GetDirectoryName(full);
            var name = Path.GetFileName(full);
            if (!Directory.Exists(dir)) return null;
            var files = Directory.GetFiles(dir, name + ".*");
            Array.Sort(files, StringComparer.Ordinal);
            foreach (var f in files)
                if (Path.GetFileNameWithoutExtension(f) == name && !f.EndsWith(".meta")) return f;
            return null;
        }
    }
}
