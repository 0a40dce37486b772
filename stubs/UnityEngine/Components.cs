// Stand-in for the Unity engine: rendering, camera, animation and audio, holding only the state the game reads.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture2D : Object { }

    public class Renderer : Component
    {
        /// <summary>True when the object lies inside Camera.main's view.</summary>
        public bool isVisible => Camera.main != null && gameObject.activeInHierarchy && Camera.main.Sees(transform.position);
    }

    public class SpriteRenderer : Renderer
    {
        public int sortingOrder;
    }

    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5f;
        public float nearClipPlane = 0.3f;

        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");

        float HalfWidth => orthographicSize * Screen.width / Screen.height;

        /// <summary>Maps Screen pixels onto the view around the camera; z is the distance from it.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            // The mapping is always orthographic here, even when orthographic is false, unlike
            // Unity's perspective mapping.
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width * 2f - 1f) * HalfWidth,
                               c.y + (p.y / Screen.height * 2f - 1f) * orthographicSize, c.z + p.z);
        }

        internal bool Sees(Vector3 p) =>
            System.Math.Abs(p.x - transform.position.x) <= HalfWidth && System.Math.Abs(p.y - transform.position.y) <= orthographicSize;
    }

    public class Animator : Behaviour
    {
        [System.NonSerialized] Dictionary<string, bool> bools = new Dictionary<string, bool>();
        [System.NonSerialized] Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetBool(string name, bool value) => bools[name] = value;
        public void SetFloat(string name, float value) => floats[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
        public float GetFloat(string name) => floats.TryGetValue(name, out float v) ? v : 0f;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public AudioClip lastPlayed;

        /// <summary>
        /// Play only records the clip here and makes no sound, whereas Unity starts playback.
        /// </summary>
        public void Play() => lastPlayed = clip;
    }

    public static class AudioListener
    {
        public static bool pause;
    }
}
