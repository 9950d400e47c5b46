// Stands in for the Unity engine's built-in components: they keep the state the scripts set and
// read, and render, play and simulate nothing.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize;

        /// <summary>
        /// Any object's first Camera counts, with no tag check. Unity's Camera.main needs an
        /// enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => Engine.Objects.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out var value) ? value : 0;
    }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }

    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        /// <summary>
        /// Stays true until Stop. In Unity it also turns false when the clip ends.
        /// </summary>
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; } = true;

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class SpriteRenderer : Component
    {
        public bool enabled = true;
        public Color color = new Color(1, 1, 1);
    }

    public class Collider : Component
    {
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class Rigidbody2D : Component
    {
    }

    public class Collision2D
    {
    }
}
