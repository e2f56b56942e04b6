// Stand-in of the Unity engine (not Unity): the built-in components. Nothing is drawn, played or simulated:
// they keep the state the game sets and reads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material ownMaterial;
        public bool enabled { get; set; } = true;
        public Material material { get { return ownMaterial ?? (ownMaterial = new Material()); } set { ownMaterial = value; } }
        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
    }

    public class MeshRenderer : Renderer { }
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
    }

    public class Light : Behaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }
        public float time { get; set; }
        public void Play() { isPlaying = clip != null; }
        public void Play(ulong delay) { Play(); }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
        public void PlayOneShot(AudioClip c) { }
        public void PlayOneShot(AudioClip c, float volumeScale) { }
    }

    public class AnimationClip : Object
    {
        private readonly Dictionary<string, AnimationCurve> curves = new Dictionary<string, AnimationCurve>();
        public float length { get; set; }
        public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
        {
            curves[relativePath + "/" + type.Name + "." + propertyName] = curve;
            if (curve != null && curve.length > 0) length = Math.Max(length, curve[curve.length - 1].time);
        }
        public WrapMode wrapMode { get; set; }
    }

    public class AnimationState
    {
        public string name;
        public AnimationClip clip;
        public float speed { get; set; } = 1f;
        public int layer { get; set; }
        public float time { get; set; }
        public float length { get { return clip == null ? 0f : clip.length; } }
        public WrapMode wrapMode { get; set; }
        public bool enabled { get; set; }
    }

    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

    /// <summary>
    /// Keeps its clips; nothing is animated, but a played clip counts as playing for its length on the
    /// simulated clock (a looping one until stopped), so code that waits for it goes on in time.
    /// </summary>
    public class Animation : Behaviour
    {
        private readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        private string playing;
        private double playingUntil;
        public AnimationClip clip { get; set; }
        public WrapMode wrapMode { get; set; }
        public bool isPlaying { get { return playing != null && Engine.Now < playingUntil; } }
        public AnimationState this[string name] { get { AnimationState s; return states.TryGetValue(name, out s) ? s : null; } }
        public void AddClip(AnimationClip c, string name) { states[name] = new AnimationState { name = name, clip = c, wrapMode = c == null ? WrapMode.Default : c.wrapMode }; }
        public void RemoveClip(string name) { states.Remove(name); }
        public void RemoveClip(AnimationClip c) { foreach (var k in states.Where(s => s.Value.clip == c).Select(s => s.Key).ToList()) states.Remove(k); }
        public AnimationClip GetClip(string name) { AnimationState s; return states.TryGetValue(name, out s) ? s.clip : null; }
        public bool Play() { return clip != null ? Start("", clip, wrapMode) : states.Count > 0 && Play(states.Keys.First()); }
        public bool Play(string name)
        {
            AnimationState s;
            return states.TryGetValue(name, out s) && Start(name, s.clip, s.wrapMode == WrapMode.Default ? wrapMode : s.wrapMode);
        }
        private bool Start(string name, AnimationClip c, WrapMode mode)
        {
            playing = name;
            bool looping = mode == WrapMode.Loop || mode == WrapMode.PingPong;
            playingUntil = looping ? double.MaxValue : Engine.Now + (c == null ? 0f : c.length);
            return true;
        }
        public bool Play(PlayMode mode) { return Play(); }
        public bool Play(string name, PlayMode mode) { return Play(name); }
        public void Stop() { playing = null; }
        public void Stop(string name) { if (playing == name) playing = null; }
    }

    public class ParticleEmitter : Component
    {
        public bool emit { get; set; }
        public void Emit() { }
        public void Emit(int count) { }
        public void Emit(Vector3 pos, Vector3 velocity, float size, float energy, Color color) { }
    }

    public class GUIElement : Behaviour
    {
        public bool HitTest(Vector3 screenPosition) { return Engine.TapTarget == gameObject; }
        public bool HitTest(Vector3 screenPosition, Camera cam) { return HitTest(screenPosition); }
    }

    public class GUITexture : GUIElement
    {
        public Texture texture { get; set; }
        public Color color { get; set; } = Color.gray;
    }

    public class GUIText : GUIElement
    {
        public string text { get; set; } = "";
        public Material material { get; set; }
        public Color color { get; set; } = Color.white;
        public int fontSize { get; set; }
    }

    public class Camera : Behaviour
    {
        public static Camera main { get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera" && c.enabled) ?? Object.FindObjectOfType<Camera>(); } }
        public static Camera current { get { return main; } }
        public bool orthographic { get; set; } = true;
        public float orthographicSize { get; set; } = 5f;
        public float depth { get; set; }
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        public float aspect { get { return (float)Screen.width / Screen.height; } }

        /// <summary>Orthographic mapping of the screen onto the camera's view, as Unity's for an orthographic camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float h = orthographicSize, w = h * aspect;
            var local = new Vector3((p.x / Screen.width * 2 - 1) * w, (p.y / Screen.height * 2 - 1) * h, p.z);
            return transform.TransformPoint(local);
        }
        public Vector3 ViewportToWorldPoint(Vector3 p) { return ScreenToWorldPoint(new Vector3(p.x * Screen.width, p.y * Screen.height, p.z)); }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 local = transform.InverseTransformPoint(p);
            float h = orthographicSize, w = h * aspect;
            return new Vector3((local.x / w + 1) / 2 * Screen.width, (local.y / h + 1) / 2 * Screen.height, local.z);
        }
        public Vector3 ScreenToViewportPoint(Vector3 p) { return new Vector3(p.x / Screen.width, p.y / Screen.height, p.z); }
        public Matrix4x4 projectionMatrix { get; set; } = Matrix4x4.identity;
        public Matrix4x4 worldToCameraMatrix { get; set; } = Matrix4x4.identity;
        public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(p), transform.forward); }
    }

    /// <summary>A ray hits what the host tapped in this frame: the tapped object's collider, else nothing.</summary>
    public static class Physics
    {
        public const int DefaultRaycastLayers = -5;

        private static Collider TappedCollider()
        {
            GameObject target = Engine.TapTarget;
            if (target == null) return null;
            return target.GetComponent<Collider>() ?? target.GetComponentInChildren<Collider>();
        }

        public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, float.PositiveInfinity, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, out RaycastHit hit, float distance) { return Raycast(ray, out hit, distance, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
        {
            Collider c = TappedCollider();
            hit = new RaycastHit();
            if (c == null || !c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) return false;
            hit.collider = c;
            hit.point = c.transform.position;
            hit.distance = Vector3.Distance(ray.origin, c.transform.position);
            return true;
        }
        public static bool Raycast(Vector3 origin, Vector3 direction) { RaycastHit hit; return Raycast(new Ray(origin, direction), out hit); }
        public static RaycastHit[] RaycastAll(Ray ray) { RaycastHit hit; return Raycast(ray, out hit) ? new[] { hit } : new RaycastHit[0]; }
        public static RaycastHit[] RaycastAll(Ray ray, float distance) { return RaycastAll(ray); }
        public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask) { return RaycastAll(ray); }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }
}
