// Stand-in of the Unity engine (not Unity): Resources.Load and the assets. Text data is read from
// Resources/<path>.xml or .txt; a prefab from the view file Resources/<path>.prefab; art is a blank placeholder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        /// <summary>The Resources folder; by default the one copied next to the program.</summary>
        public static string Root { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

        private static string FileFor(string path, string extension)
        {
            string file = Path.Combine(Root, path.Replace('\\', '/') + extension);
            return File.Exists(file) ? file : null;
        }

        public static Object Load(string path)
        {
            string text = FileFor(path, ".xml") ?? FileFor(path, ".txt");
            if (text != null) return new TextAsset(File.ReadAllText(text, Encoding.UTF8)) { name = Path.GetFileName(path) };
            return FileFor(path, ".prefab") != null ? LoadPrefab(path) : null;
        }

        public static Object Load(string path, Type type)
        {
            if (type == typeof(TextAsset) || type == typeof(GameObject)) { Object o = Load(path); return type.IsInstanceOfType(o) ? o : null; }
            if (typeof(Object).IsAssignableFrom(type) && !type.IsAbstract && !typeof(Component).IsAssignableFrom(type))
            {
                // Any other non-component Object type gets a blank instance named after the path,
                // even when no file exists; Unity returns null for a missing asset.
                var blank = (Object)Activator.CreateInstance(type, true);
                blank.name = Path.GetFileName(path);
                return blank;
            }
            return Load(path);
        }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static Object[] FindObjectsOfTypeAll(Type type) { return Engine.FindAll(type).ToArray(); }
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }

        /// <summary>A prefab from its view file (Engine.BuildView), built once.</summary>
        private static GameObject LoadPrefab(string path)
        {
            GameObject cached;
            if (prefabs.TryGetValue(path, out cached)) return cached;
            try
            {
                return prefabs[path] = Engine.BuildView(Path.GetFileName(path), File.ReadAllLines(FileFor(path, ".prefab")));
            }
            catch (InvalidDataException e)
            {
                throw new InvalidDataException(path + ".prefab: " + e.Message);
            }
        }
    }

    public class TextAsset : Object
    {
        private readonly string content;
        public TextAsset() : this("") { }
        public TextAsset(string text) { content = text; }
        public string text { get { return content; } }
        public byte[] bytes { get { return Encoding.UTF8.GetBytes(content); } }
    }

    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGBA = 4 }
    public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }

    public class Texture : Object
    {
        public virtual int width { get; set; } = 1;
        public virtual int height { get; set; } = 1;
    }

    /// <summary>A blank texture: nothing is drawn here.</summary>
    public class Texture2D : Texture
    {
        public Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
        public void Apply() { }
        /// <summary>
        /// Returns true for any non-empty data without decoding it and keeps the size; Unity
        /// decodes PNG or JPG data, resizes the texture and returns false for data it cannot read.
        /// </summary>
        public bool LoadImage(byte[] data) { return data != null && data.Length > 0; }

        /// <summary>A valid PNG of the texture's size, all transparent.</summary>
        public byte[] EncodeToPNG()
        {
            int w = Math.Max(1, width), h = Math.Max(1, height);
            var raw = new MemoryStream();
            for (int y = 0; y < h; y++) { raw.WriteByte(0); raw.Write(new byte[w * 4], 0, w * 4); }
            var z = new MemoryStream();
            using (var zs = new System.IO.Compression.ZLibStream(z, System.IO.Compression.CompressionLevel.Optimal, true)) raw.WriteTo(zs);
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            var ihdr = new List<byte>();
            ihdr.AddRange(BigEndian(w)); ihdr.AddRange(BigEndian(h)); ihdr.AddRange(new byte[] { 8, 6, 0, 0, 0 });
            Chunk(png, "IHDR", ihdr.ToArray());
            Chunk(png, "IDAT", z.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        private static byte[] BigEndian(int v) { return new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }; }

        private static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] t = Encoding.ASCII.GetBytes(type);
            s.Write(BigEndian(data.Length), 0, 4);
            s.Write(t, 0, 4);
            s.Write(data, 0, data.Length);
            uint crc = 0xffffffff;
            foreach (byte b in t.Concat(data))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xedb88320 ^ (crc >> 1) : crc >> 1;
            }
            s.Write(BigEndian((int)~crc), 0, 4);
        }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Always returns a shader, even for an unknown name; Unity returns null.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        public Material() { }
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { mainTexture = source.mainTexture; color = source.color; shader = source.shader; }
        public Texture mainTexture { get; set; }
        public Color color { get; set; } = Color.white;
        public Shader shader { get; set; }
        public void SetColor(string propertyName, Color c) { if (propertyName == "_Color") color = c; }
        /// <summary>
        /// Returns the main color whatever the name; Unity reads the named property.
        /// </summary>
        public Color GetColor(string propertyName) { return color; }
        public void SetTexture(string propertyName, Texture t) { if (propertyName == "_MainTex") mainTexture = t; }
        public void SetFloat(string propertyName, float v) { }
        public Texture GetTexture(string propertyName) { return propertyName == "_MainTex" ? mainTexture : null; }
        public void SetMatrix(string propertyName, Matrix4x4 m) { }
    }

    public class Mesh : Object { }

    /// <summary>A blank sound: nothing is played here.</summary>
    public class AudioClip : Object
    {
        /// <summary>
        /// Always 0; a Unity clip reports its real length.
        /// </summary>
        public float length { get { return 0f; } }
    }
}
