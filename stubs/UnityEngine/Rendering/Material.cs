// Stand-in for Unity's Material, Shader and Cubemap: called members only; named properties kept in dictionaries.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        /// <summary>
        /// This never gives null: any name yields a new Shader that carries it, whereas Unity
        /// returns null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    /// <summary>A blank placeholder (LevelSelectorSkyboxManager blends the skybox material between them).</summary>
    public class Cubemap : Texture
    {
    }

    public class Material : Object
    {
        private readonly Dictionary<string, Color> _colors = new Dictionary<string, Color>();
        private readonly Dictionary<string, float> _floats = new Dictionary<string, float>();
        private readonly Dictionary<string, Texture> _textures = new Dictionary<string, Texture>();

        public Material(Shader shader)
        {
            this.shader = shader;
            name = shader != null ? shader.name : string.Empty;
        }

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            _colors = new Dictionary<string, Color>(source._colors);
            _floats = new Dictionary<string, float>(source._floats);
            _textures = new Dictionary<string, Texture>(source._textures);
        }

        public Shader shader { get; set; }

        public Color color
        {
            get => GetColor("_Color");
            set => SetColor("_Color", value);
        }

        public Color GetColor(string name) => _colors.TryGetValue(name, out var value) ? value : Color.white;

        public void SetColor(string name, Color value) => _colors[name] = value;

        public float GetFloat(string name) => _floats.TryGetValue(name, out var value) ? value : 0f;

        public void SetFloat(string name, float value) => _floats[name] = value;

        public Texture GetTexture(string name) => _textures.TryGetValue(name, out var value) ? value : null;

        public void SetTexture(string name, Texture value) => _textures[name] = value;
    }
}
