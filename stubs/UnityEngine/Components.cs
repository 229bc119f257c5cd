// Stand-in for the Unity engine (headless): built-in components that keep their state without
// drawing or sounding: Animation (a played clip runs for its length), AudioSource, particles,
// renderers, 2D colliders and Camera.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

    public sealed class AnimationClip : Object
    {
        public float length { get; internal set; }      // a blank placeholder clip lasts 0 s
    }

    public class Animation : Behaviour
    {
        private Dictionary<string, AnimationClip> m_dicClips = new Dictionary<string, AnimationClip>();
        private AnimationClip m_clip;
        private string m_szPlaying;
        private float m_fEndTime;

        public AnimationClip clip { get { return m_clip ?? (m_clip = GetClip(name)); } set { m_clip = value; } }

        /// <summary>
        /// An unknown name gets a new zero-length clip that is then kept, where Unity's GetClip
        /// returns null.
        /// </summary>
        public AnimationClip GetClip(string name)
        {
            AnimationClip c;
            if (!m_dicClips.TryGetValue(name, out c)) m_dicClips[name] = c = new AnimationClip { name = name };
            return c;
        }

        public bool Play() { return Play(clip.name); }
        public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
        /// <summary>
        /// Always returns true and ignores mode, where Unity returns false when the animation can't
        /// be played; a 0 s clip reports isPlaying false at once.
        /// </summary>
        public bool Play(string animation, PlayMode mode)
        {
            m_szPlaying = animation;
            m_fEndTime = Time.time + GetClip(animation).length;
            return true;
        }
        public void Stop() { m_szPlaying = null; }
        public bool isPlaying { get { return m_szPlaying != null && Time.time < m_fEndTime; } }
        public bool IsPlaying(string name) { return m_szPlaying == name && isPlaying; }
    }

    public sealed class AudioClip : Object
    {
        public float length { get; internal set; }
    }

    public class AudioSource : Behaviour
    {
        private bool m_bPlaying;
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool isPlaying { get { return m_bPlaying; } }
        /// <summary>
        /// isPlaying stays true until Stop, where Unity's source stops by itself once a clip that
        /// doesn't loop has ended.
        /// </summary>
        public void Play() { m_bPlaying = true; }
        public void Stop() { m_bPlaying = false; }
    }

    public class ParticleSystem : Component
    {
        private bool m_bPlaying;
        public bool isPlaying { get { return m_bPlaying; } }
        public void Play() { Play(true); }
        public void Play(bool withChildren) { foreach (ParticleSystem p in Systems(withChildren)) p.m_bPlaying = true; }
        public void Stop(bool withChildren) { foreach (ParticleSystem p in Systems(withChildren)) p.m_bPlaying = false; }
        public void Clear() { }       // no particles are simulated, so there are none to clear
        ParticleSystem[] Systems(bool withChildren) { return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this }; }
    }

    public class ParticleEmitter : Component
    {
        public bool emit { get; set; }
    }

    public class Renderer : Component
    {
        public int sortingLayerID { get; set; }
        public int sortingOrder { get; set; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class TrailRenderer : Renderer { }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D { }

    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;
    }
}
