// Stand-in for the Unity engine: the components that only keep the state the scripts set and read
// (clips, sounds, lights, renderers, particles, cameras) and the application's settings. No
// rendering and no sound. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Loop = 2, ClampForever = 8 }

    public class AnimationState
    {
        public string name;
        public int layer;
        public WrapMode wrapMode;
        public bool enabled;
        public float weight;
        public float normalizedSpeed = 1;
    }

    public class Animation : Behaviour
    {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public WrapMode wrapMode;

        internal override Component Copy()
        {
            Animation copy = (Animation)base.Copy();
            copy.states = new Dictionary<string, AnimationState>();
            return copy;
        }

        /// <summary>The state of a clip; a clip is made on first use, as the engine holds no assets here.</summary>
        public AnimationState this[string name]
        {
            get
            {
                AnimationState s;
                if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState { name = name, wrapMode = wrapMode };
                return s;
            }
        }

        /// <summary>Plays the clip and stops the others on its layer.</summary>
        public bool Play(string animation)
        {
            AnimationState s = this[animation];
            foreach (AnimationState other in states.Values.Where(o => o.layer == s.layer)) other.enabled = false;
            s.enabled = true;
            s.weight = 1;
            return true;
        }

        /// <summary>
        /// The clip starts at once with full weight and fadeLength is ignored, unlike Unity, which
        /// blends it in over fadeLength seconds; CrossFadeQueued likewise plays at once instead of
        /// waiting for the current clip to end.
        /// </summary>
        public void CrossFade(string animation, float fadeLength = 0.3f) { Play(animation); }
        public AnimationState CrossFadeQueued(string animation, float fadeLength) { Play(animation); return this[animation]; }

        public void Blend(string animation, float targetWeight = 1, float fadeLength = 0.3f)
        {
            AnimationState s = this[animation];
            s.weight = targetWeight;
            s.enabled = targetWeight > 0;
        }

        public void Stop() { foreach (AnimationState s in states.Values) s.enabled = false; }
        public bool IsPlaying(string name) { return states.ContainsKey(name) && states[name].enabled; }
        /// <summary>
        /// This does nothing here, while Unity keeps the animations of that layer in step.
        /// </summary>
        public void SyncLayer(int layer) { }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// This only sets the flag: no sound plays and isPlaying stays true until Stop, whereas
        /// Unity clears it when a non-looping clip ends.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Texture : Object { }

    public class Material : Object
    {
        Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Texture mainTexture;
        public Vector2 mainTextureOffset;

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Color GetColor(string propertyName) { Color c; return colors.TryGetValue(propertyName, out c) ? c : Color.white; }
        public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }

        internal Material Copy()
        {
            Material copy = (Material)MemberwiseClone();
            copy.colors = new Dictionary<string, Color>(colors);
            return copy;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();

        /// <summary>Seen when enabled on an active object: there is no camera view to test against.</summary>
        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }

        internal override Component Copy()
        {
            Renderer copy = (Renderer)base.Copy();
            copy.material = material.Copy();
            return copy;
        }
    }

    public class Flare : Object { }

    public class Light : Behaviour
    {
        public Color color = Color.white;
        public float intensity = 1;
        public Flare flare;
    }

    public class ParticleEmitter : Component
    {
        public bool emit = true;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        /// <summary>The enabled camera on an active object tagged "MainCamera".</summary>
        public static Camera main
        {
            get { return Engine.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.camera).FirstOrDefault(c => c != null && c.enabled); }
        }
    }

    public enum RuntimePlatform { WindowsPlayer, IPhonePlayer, Android }

    public enum SystemLanguage { English, Spanish }

    public static class Application
    {
        public static RuntimePlatform platform { get; set; }
        public static SystemLanguage systemLanguage { get; set; }
        public static string loadedLevelName { get; private set; }

        /// <summary>Raised after the scene has been cleared for a level load, with the level's name.</summary>
        public static event Action<string> levelRequested;

        public static void LoadLevel(string name)
        {
            loadedLevelName = name;
            Engine.levelToLoad = name;
        }

        internal static void RaiseLevelRequested(string name) { levelRequested?.Invoke(name); }

        internal static void Reset()
        {
            platform = RuntimePlatform.WindowsPlayer;
            systemLanguage = SystemLanguage.English;
            loadedLevelName = "";
            levelRequested = null;
            Screen.width = 1024;
            Screen.height = 768;
        }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1024;
        public static int height { get; set; } = 768;
        public static int sleepTimeout { get; set; }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }
}
