/*
 * Stand-in for the Unity engine (not the engine itself): renderers with their own material, textures
 * and the immediate-mode GUI, which remembers what it drew this frame, and sound that plays for its
 * clip's length in real time without making a sound.
 */
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Material
    {
        public Color color = Color.white;

        public Material() { }

        public Material(Material source) { color = source.color; }
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class Texture : Object { }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class GUI
    {
        public static readonly List<(Rect position, Texture image)> drawn = new List<(Rect, Texture)>();

        public static void DrawTexture(Rect position, Texture image) => drawn.Add((position, image));
    }

    public class AudioClip : Object
    {
        /// <summary>Seconds.</summary>
        public float length { get; internal set; }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool playOnAwake = true;
        (AudioClip clip, double end) main;
        readonly List<(AudioClip clip, double end)> oneShots = new List<(AudioClip, double)>();

        void Awake()
        {
            if (playOnAwake) Play();
        }

        public bool isPlaying => Playing().Any();

        internal IEnumerable<AudioClip> Playing() =>
            oneShots.Prepend(main).Where(v => v.clip != null && Engine.unscaledTime < v.end).Select(v => v.clip);

        public void Play()
        {
            if (clip != null) main = (clip, Engine.unscaledTime + clip.length);
        }

        public void PlayOneShot(AudioClip clip)
        {
            if (clip != null) oneShots.Add((clip, Engine.unscaledTime + clip.length));
        }

        public void Stop()
        {
            main = default;
            oneShots.Clear();
        }
    }
}
