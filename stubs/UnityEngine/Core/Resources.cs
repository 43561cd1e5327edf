// Stand-in for Unity's Resources and the plain assets (TextAsset, Sprite, Texture, Texture2D) (engine): called members only.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Load gives what the host registered (EngineHost.RegisterResource) under the path; a TextAsset may
    /// also come from a file under &lt;program dir&gt;/Resources/&lt;path&gt;.* (any extension).
    /// </summary>
    public static class Resources
    {
        private static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path) => Load<Object>(path);

        public static T Load<T>(string path) where T : Object
        {
            var asset = EngineHost.LoadResources(p => p == path).Select(e => e.asset).OfType<T>().FirstOrDefault();
            if (asset != null || !typeof(T).IsAssignableFrom(typeof(TextAsset))) return asset;
            string folder = Path.Combine(Root, Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(folder)) return null;
            string file = Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault(f => !f.EndsWith(".meta"));
            return file == null ? null : (T)(Object)TextAsset.FromFile(file);
        }

        /// <summary>The registered assets at or under the path, then the files in that folder and below as TextAssets.</summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            string prefix = path.TrimEnd('/') + "/";
            var found = EngineHost.LoadResources(p => path.Length == 0 || p == path || p.StartsWith(prefix)).Select(e => e.asset).OfType<T>().ToList();
            string folder = Path.Combine(Root, path);
            if (typeof(T).IsAssignableFrom(typeof(TextAsset)) && Directory.Exists(folder))
            {
                foreach (var file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories).Where(f => !f.EndsWith(".meta")).OrderBy(f => f))
                {
                    found.Add((T)(Object)TextAsset.FromFile(file));
                }
            }
            return found.ToArray();
        }

        /// <summary>Nothing to unload here; the operation is already done.</summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            var operation = new AsyncOperation();
            operation.Complete();
            return operation;
        }
    }

    public class TextAsset : Object
    {
        private readonly byte[] _bytes;

        public TextAsset() : this("") { }

        public TextAsset(string text) => _bytes = Encoding.UTF8.GetBytes(text);

        private TextAsset(byte[] bytes, string name)
        {
            _bytes = bytes;
            this.name = name;
        }

        public string text
        {
            get
            {
                using var reader = new StreamReader(new MemoryStream(_bytes), Encoding.UTF8, true);
                return reader.ReadToEnd();
            }
        }

        internal static TextAsset FromFile(string file) => new TextAsset(File.ReadAllBytes(file), Path.GetFileNameWithoutExtension(file));
    }

    /// <summary>A blank sprite: the host names it, nothing is drawn.</summary>
    public class Sprite : Object
    {
    }

    public class Texture : Object
    {
        public virtual int width { get; protected set; }

        public virtual int height { get; protected set; }
    }

    /// <summary>A texture that keeps its pixels in memory.</summary>
    public class Texture2D : Texture
    {
        private Color32[] _pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            _pixels = new Color32[width * height];
        }

        public Color32[] GetPixels32() => (Color32[])_pixels.Clone();

        public void SetPixels32(Color32[] colors) => _pixels = (Color32[])colors.Clone();

        public void Apply() { }
    }
}
