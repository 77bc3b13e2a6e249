/*
 * Stand-in for the Unity engine (not the engine itself): Resources.Load from the Resources folder
 * beside the program, paths matched without regard to case. A .prefab file is a prefab in JSON:
 * name, tag, layer, position, components (type name to field values) and children; a GameObject
 * field names an object of the same prefab or another prefab's path. A .wav file is an AudioClip,
 * a .json or .txt file a TextAsset, anything else a Texture. A loaded prefab is not in the scene.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Null where nothing is there.</summary>
        public static Object Load(string path)
        {
            if (loaded.TryGetValue(path, out Object asset)) return asset;
            string file = Find(Path.Combine(AppContext.BaseDirectory, "Resources"), path.Split('/'));
            if (file == null) return null;
            string name = Path.GetFileNameWithoutExtension(file);
            switch (Path.GetExtension(file).ToLowerInvariant())
            {
                // Reads the prefab as JSON, while Unity's own prefab files are YAML.
                case ".prefab": asset = LoadPrefab(file); break;
                case ".wav": asset = new AudioClip { name = name, length = WavLength(file) }; break;
                // Only these two extensions give a TextAsset here; Unity also loads .bytes, .xml
                // and .csv files as TextAsset.
                case ".json":
                case ".txt": asset = new TextAsset { name = name, text = File.ReadAllText(file) }; break;
                // Any other extension becomes a plain Texture, while Unity gives a Texture2D for
                // an image and an AudioClip for a file such as .mp3 or .ogg.
                default: asset = new Texture { name = name }; break;
            }
            return loaded[path] = asset;
        }

        static string Find(string folder, string[] parts)
        {
            if (!Directory.Exists(folder)) return null;
            if (parts.Length == 1)
                return Directory.GetFiles(folder).FirstOrDefault(f => Same(Path.GetFileNameWithoutExtension(f), parts[0]));
            string sub = Directory.GetDirectories(folder).FirstOrDefault(d => Same(Path.GetFileName(d), parts[0]));
            return sub == null ? null : Find(sub, parts.Skip(1).ToArray());
        }

        static bool Same(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);

        static float WavLength(string file)
        {
            byte[] data = File.ReadAllBytes(file);
            int byteRate = 0;
            for (int at = 12; at + 8 <= data.Length;)
            {
                string chunk = Encoding.ASCII.GetString(data, at, 4);
                int size = BitConverter.ToInt32(data, at + 4);
                if (chunk == "fmt ") byteRate = BitConverter.ToInt32(data, at + 16);
                if (chunk == "data") return (float)size / byteRate;
                at += 8 + size + (size & 1);
            }
            throw new InvalidDataException(file + " has no sound data");
        }

        static GameObject LoadPrefab(string file)
        {
            var named = new Dictionary<string, GameObject>();
            var fieldValues = new List<Action>();
            GameObject root = Build(JsonDocument.Parse(File.ReadAllText(file)).RootElement, null, named, fieldValues);
            fieldValues.ForEach(set => set());
            return root;
        }

        static GameObject Build(JsonElement data, Transform parent, Dictionary<string, GameObject> named, List<Action> fieldValues)
        {
            var o = new GameObject(data.GetProperty("name").GetString(), false);
            named[o.name] = o;
            o.transform.SetParent(parent);
            if (data.TryGetProperty("tag", out JsonElement tag)) o.tag = tag.GetString();
            if (data.TryGetProperty("layer", out JsonElement layer)) o.layer = layer.GetInt32();
            if (data.TryGetProperty("position", out JsonElement position)) o.transform.localPosition = (Vector3)Value(position, typeof(Vector3), named);
            if (data.TryGetProperty("components", out JsonElement components))
                foreach (JsonProperty c in components.EnumerateObject())
                {
                    Component component = o.AddComponent(ComponentType(c.Name));
                    foreach (JsonProperty f in c.Value.EnumerateObject())
                    {
                        var field = component.GetType().GetField(f.Name) ?? throw new InvalidDataException(c.Name + " has no field " + f.Name);
                        JsonElement value = f.Value;
                        fieldValues.Add(() => field.SetValue(component, Value(value, field.FieldType, named)));
                    }
                }
            if (data.TryGetProperty("children", out JsonElement children))
                foreach (JsonElement child in children.EnumerateArray()) Build(child, o.transform, named, fieldValues);
            return o;
        }

        static Type ComponentType(string name) => AppDomain.CurrentDomain.GetAssemblies()
            .Select(a => a.GetType(name) ?? a.GetType("UnityEngine." + name))
            .FirstOrDefault(t => t != null && t.IsSubclassOf(typeof(Component)))
            ?? throw new InvalidDataException("no component type " + name);

        static object Value(JsonElement value, Type type, Dictionary<string, GameObject> named)
        {
            if (type == typeof(GameObject))
                return named.TryGetValue(value.GetString(), out GameObject own) ? own
                    : Load(value.GetString()) ?? throw new InvalidDataException("no prefab " + value.GetString());
            if (type == typeof(Vector3))
            {
                float[] v = value.Deserialize<float[]>();
                return new Vector3(v[0], v[1], v[2]);
            }
            return value.Deserialize(type);
        }
    }
}
