// Stand-in for the Unity engine's cameras, renderers, audio, animation and gizmos (UnityEngine):
// the state the scripts set and read, nothing drawn or heard.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public static Camera main
        {
            get
            {
                List<Camera> cameras = Engine.objects.Where(o => o.live && o.activeInHierarchy).SelectMany(o => o.components.OfType<Camera>()).Where(c => c.isEnabled).ToList();
                // Falls back to any enabled camera when none is tagged MainCamera, unlike Unity,
                // whose Camera.main gives null then.
                return cameras.FirstOrDefault(c => c.tag == "MainCamera") ?? cameras.FirstOrDefault();
            }
        }
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
    }

    public class Mesh : Object { }

    public class AudioClip : Object
    {
        internal float length { get; set; }
        public static AudioClip Create(string name, float length) { return new AudioClip { name = name, length = length }; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, mute;
        [NonSerialized] float startedAt = -1;
        public void Play() { startedAt = Time.time; }
        public bool isPlaying { get { return clip != null && startedAt >= 0 && (loop || Time.time - startedAt < clip.length); } }
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) { return state == name; }
    }

    public class Animator : Behaviour
    {
        [NonSerialized] string state = "";
        public void Play(string stateName) { state = stateName; }
        /// <summary>
        /// Here layerIndex is ignored and Play takes effect at once, unlike Unity, where the new
        /// state shows only after the animator next updates.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { state = state }; }
    }

    public static class Gizmos
    {
        /// <summary>What the OnDrawGizmos messages drew this frame, one line a shape.</summary>
        public static readonly List<string> drawn = new List<string>();
        public static Color color = Color.white;
        static void draw(string shape) { drawn.Add(shape + " " + color); }
        public static void DrawLine(Vector3 from, Vector3 to) { draw("line " + from + " " + to); }
        public static void DrawWireCube(Vector3 center, Vector3 size) { draw("wire cube " + center + " " + size); }
        public static void DrawWireSphere(Vector3 center, float radius) { draw("wire sphere " + center + " " + radius); }
        public static void DrawWireMesh(Mesh mesh, Vector3 position, Quaternion rotation, Vector3 scale) { draw("wire mesh " + position + " " + rotation + " " + scale); }
    }
}
