// Stand-in for the Unity engine (UnityEngine): components that draw, play or simulate. They keep
// the values set on them and draw, play and simulate nothing. No physics: CharacterController.Move
// moves the transform; contacts are delivered by whoever plays the engine's part. An Animator's trigger
// enters the state its controller's transition names, and its state machine behaviours hear it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Find always gives a new shader carrying the requested name in this stub, unlike Unity, which
    /// gives null when no shader of that name exists.
    /// </summary>
    public class Shader : Object { public static Shader Find(string name) { return new Shader { name = name }; } }

    public class Texture : Object { public int width = 1, height = 1; public FilterMode filterMode; public TextureWrapMode wrapMode; }
    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureWrapMode { Repeat, Clamp }
    public class Texture2D : Texture { public Texture2D() { } public Texture2D(int w, int h) { width = w; height = h; } }
    public class RenderTexture : Texture
    {
        public int depth, antiAliasing = 1;
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; this.depth = depth; }
        public bool Create() { return true; }
        public void Release() { }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;
        public Bounds bounds;
        public static Sprite Create(Texture2D t, Rect r, Vector2 pivot) { return new Sprite { texture = t, rect = r }; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        public Shader shader;
        public Color color = Color.white;
        public Texture mainTexture;
        public Vector2 mainTextureOffset, mainTextureScale = Vector2.one;
        public int renderQueue;
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { shader = source.shader; color = source.color; mainTexture = source.mainTexture; foreach (var kv in source.props) props[kv.Key] = kv.Value; name = source.name; }
        public void SetTextureOffset(string n, Vector2 v) { props[n + "_ST_offset"] = v; if (n == "_MainTex") mainTextureOffset = v; }
        public void SetTextureScale(string n, Vector2 v) { props[n + "_ST_scale"] = v; if (n == "_MainTex") mainTextureScale = v; }
        public Vector2 GetTextureOffset(string n) { object v; return props.TryGetValue(n + "_ST_offset", out v) ? (Vector2)v : Vector2.zero; }
        public void SetColor(string n, Color c) { props[n] = c; if (n == "_Color") color = c; }
        public Color GetColor(string n) { object v; return props.TryGetValue(n, out v) ? (Color)v : Color.white; }
        public void SetFloat(string n, float f) { props[n] = f; }
        public float GetFloat(string n) { object v; return props.TryGetValue(n, out v) ? (float)v : 0f; }
        public void SetTexture(string n, Texture t) { props[n] = t; if (n == "_MainTex") mainTexture = t; }
        /// <summary>
        /// HasProperty always gives true in this stub, unlike Unity, which checks the material's
        /// shader for that property.
        /// </summary>
        public bool HasProperty(string n) { return true; }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public int[] triangles = new int[0];
        public int subMeshCount = 1;
        public void CombineMeshes(CombineInstance[] combine) { CombineMeshes(combine, true); }
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices) { CombineMeshes(combine, mergeSubMeshes); }
        /// <summary>
        /// Both flags are ignored: each instance's matrix is always applied and all triangles go
        /// into one list with subMeshIndex unused, whereas Unity skips the matrices when
        /// useMatrices is false and keeps submeshes apart when mergeSubMeshes is false.
        /// </summary>
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes)
        {
            var v = new List<Vector3>(); var tri = new List<int>();
            foreach (var c in combine)
            {
                if (c.mesh == null) continue;
                int b = v.Count;
                v.AddRange(c.mesh.vertices.Select(p => c.transform.MultiplyPoint(p)));
                tri.AddRange(c.mesh.triangles.Select(i => i + b));
            }
            vertices = v.ToArray(); triangles = tri.ToArray();
        }
        public void RecalculateBounds() { }
        public void RecalculateNormals() { }
        public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; }
    }
    public struct CombineInstance { public Mesh mesh; public Matrix4x4 transform; public int subMeshIndex; }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        /// <summary>
        /// mesh gives back the shared mesh itself here, making an empty one only when none is set,
        /// while Unity's mesh getter gives the filter its own copy of the shared mesh.
        /// </summary>
        public Mesh mesh { get { return sharedMesh ?? (sharedMesh = new Mesh()); } set { sharedMesh = value; } }
    }

    public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }

    public class Renderer : Component
    {
        Material[] shared = { new Material((Shader)null) };
        bool instanced;
        public bool enabled = true;
        public bool receiveShadows = true;
        [Obsolete] public bool castShadows = true;
        public ShadowCastingMode shadowCastingMode = ShadowCastingMode.On;
        public int sortingOrder;
        public string sortingLayerName = "Default";
        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
        /// <summary>
        /// Bounds are a box at the position sized by lossyScale, not the world bounds of what the
        /// renderer draws as in Unity.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
        public Material sharedMaterial { get { return shared.Length > 0 ? shared[0] : null; } set { shared = new[] { value }; instanced = false; } }
        public Material[] sharedMaterials { get { return shared; } set { shared = value; instanced = false; } }
        public Material material
        {
            get
            {
                if (!instanced) { shared = shared.Select(m => m == null ? null : new Material(m)).ToArray(); instanced = true; }
                return shared.Length > 0 ? shared[0] : null;
            }
            set { shared = new[] { value }; instanced = true; }
        }
        public Material[] materials { get { var _ = material; return shared; } set { shared = value; instanced = true; } }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { public Mesh sharedMesh; public Transform[] bones = new Transform[0]; public Transform rootBone; }
    public class SpriteRenderer : Renderer { public Sprite sprite; public Color color = Color.white; public bool flipX, flipY; }
    public class LineRenderer : Renderer { }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
        public int fontSize;
        public float characterSize = 1;
        public TextAnchor anchor;
        public TextAlignment alignment;
    }
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum TextAlignment { Left, Center, Right }

    public class Canvas : Behaviour
    {
        public bool overrideSorting;
        public int sortingOrder;
        public RenderMode renderMode;
        public Camera worldCamera;
        public float planeDistance = 100;
    }
    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }
    public class CanvasGroup : Component { public float alpha = 1; public bool interactable = true, blocksRaycasts = true; }
    public class CanvasRenderer : Component { public void SetColor(Color c) { } public void SetAlpha(float a) { } }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Falls back to any camera when none is tagged MainCamera and ignores enabled, whereas
        /// Unity gives null when no enabled camera carries that tag.
        /// </summary>
        public static Camera main { get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera")) ?? FindObjectOfType<Camera>(); } }
        public RenderTexture targetTexture;
        public float fieldOfView = 60, orthographicSize = 5, nearClipPlane = 0.3f, farClipPlane = 1000, depth, aspect = 16f / 9f;
        public bool orthographic;
        public int cullingMask = -1;
        public Color backgroundColor = Color.black;
        public CameraClearFlags clearFlags;
        public Rect rect = new Rect(0, 0, 1, 1);
        /// <summary>
        /// All three conversions give the point back unchanged in this stub; Unity projects between
        /// world, screen and viewport space.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 p) { return p; }
        public Vector3 ScreenToWorldPoint(Vector3 p) { return p; }
        public Vector3 WorldToViewportPoint(Vector3 p) { return p; }
        public void Render() { }
    }
    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    public class Light : Behaviour { public Color color = Color.white; public float intensity = 1, range = 10; public LightType type; }
    public enum LightType { Spot, Directional, Point }

    public enum FogMode { Linear = 1, Exponential = 2, ExponentialSquared = 3 }
    public static class RenderSettings
    {
        public static bool fog;
        public static Color fogColor = Color.gray;
        public static FogMode fogMode = FogMode.ExponentialSquared;
        public static float fogDensity = 0.01f, fogStartDistance, fogEndDistance = 300;
        public static Color ambientLight = Color.gray;
    }

    public class AudioClip : Object { public float length; }
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1, time;
        public bool loop, mute, playOnAwake = true;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
        public void PlayOneShot(AudioClip c) { }
    }
    public class AudioListener : Behaviour { public static float volume = 1; }

    // --- animation: the parameters and states set on it are kept; nothing is played ---
    public class RuntimeAnimatorController : Object { }

    public struct AnimatorStateInfo
    {
        internal string stateName;
        public float normalizedTime;
        public float length;
        public int fullPathHash, shortNameHash;
        public bool IsName(string name) { return stateName == name || (stateName != null && stateName.EndsWith("." + name)); }
        /// <summary>
        /// IsTag always gives false here, unlike Unity, which is true when the current state
        /// carries that tag.
        /// </summary>
        public bool IsTag(string tag) { return false; }
        public bool loop;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        readonly HashSet<string> triggers = new HashSet<string>();
        string state = "";
        public float speed = 1;
        public bool applyRootMotion;
        public RuntimeAnimatorController runtimeAnimatorController;
        public AnimatorCullingMode cullingMode;
        public AnimatorUpdateMode updateMode;
        /// <summary>The last state set by Play/CrossFade.</summary>
        public string currentState { get { return state; } }
        /// <summary>The controller's transitions by trigger, "Trigger=State" (set up by whoever builds the object).</summary>
        public List<string> transitions = new List<string>();
        /// <summary>Sets the trigger; a transition of the controller on it enters its state, and the behaviours hear the
        /// exit of the old state and the entry of the new one.</summary>
        public void SetTrigger(string n)
        {
            triggers.Add(n);
            // The state changes at once inside SetTrigger and the trigger stays set afterwards,
            // whereas Unity takes a triggered transition during its own update and consumes the
            // trigger.
            string to = transitions.Where(t => t.StartsWith(n + "=")).Select(t => t.Substring(n.Length + 1)).FirstOrDefault();
            if (to == null) return;
            AnimatorStateInfo old = GetCurrentAnimatorStateInfo(0);
            state = to;
            foreach (var b in behaviours.ToArray()) b.OnStateExit(this, old, 0);
            foreach (var b in behaviours.ToArray()) b.OnStateEnter(this, GetCurrentAnimatorStateInfo(0), 0);
        }
        public void ResetTrigger(string n) { triggers.Remove(n); }
        public bool IsTriggerSet(string n) { return triggers.Contains(n); }
        public void SetBool(string n, bool v) { parameters[n] = v; }
        public bool GetBool(string n) { object v; return parameters.TryGetValue(n, out v) && (bool)v; }
        public void SetInteger(string n, int v) { parameters[n] = v; }
        public int GetInteger(string n) { object v; return parameters.TryGetValue(n, out v) ? (int)v : 0; }
        public void SetFloat(string n, float v) { parameters[n] = v; }
        public float GetFloat(string n) { object v; return parameters.TryGetValue(n, out v) ? (float)v : 0f; }
        public void Play(string s) { state = s; }
        public void Play(string s, int layer) { state = s; }
        public void Play(string s, int layer, float normalizedTime) { state = s; }
        public void CrossFade(string s, float t) { state = s; }
        public void Rebind() { parameters.Clear(); triggers.Clear(); state = ""; }
        /// <summary>
        /// Update does nothing in this stub, so parameters never move the state; Unity's Update
        /// evaluates the animator by dt.
        /// </summary>
        public void Update(float dt) { }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { stateName = state, length = 1 }; }
        public T[] GetBehaviours<T>() where T : StateMachineBehaviour { return behaviours.OfType<T>().ToArray(); }
        /// <summary>The state machine behaviours of the controller (set up by whoever builds the object).</summary>
        public readonly List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
    }
    public enum AnimatorCullingMode { AlwaysAnimate, CullUpdateTransforms, CullCompletely }
    public enum AnimatorUpdateMode { Normal, AnimatePhysics, UnscaledTime }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class AnimationClip : Object { public float length = 1; public WrapMode wrapMode; }
    public class AnimationState { public string name; public float speed = 1, time, normalizedTime, length = 1; public WrapMode wrapMode; public AnimationClip clip; }
    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public AnimationClip clip;
        public bool playAutomatically = true;
        public WrapMode wrapMode;
        public string playing { get; private set; }
        public bool isPlaying { get { return playing != null; } }
        /// <summary>
        /// An unknown name makes and keeps a new state here, whereas Unity's indexer gives null.
        /// </summary>
        public AnimationState this[string n] { get { AnimationState s; if (!states.TryGetValue(n, out s)) states[n] = s = new AnimationState { name = n }; return s; } }
        /// <summary>
        /// Returns true even with no clip, and only Stop clears playing, while Unity returns false
        /// when there is nothing to play and ends a non-looping clip by itself.
        /// </summary>
        public bool Play() { playing = clip != null ? clip.name : ""; return true; }
        public bool Play(string n) { playing = n; return true; }
        public void CrossFade(string n) { playing = n; }
        public void CrossFade(string n, float t) { playing = n; }
        public void Stop() { playing = null; }
        public void Stop(string n) { if (playing == n) playing = null; }
        public bool IsPlaying(string n) { return playing == n; }
        public void Sample() { }
        public void Rewind() { }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public bool isStopped { get { return !isPlaying; } }
        public bool isPaused { get; private set; }
        [Obsolete] public float duration = 1;
        [Obsolete] public float startDelay;
        [Obsolete] public bool loop;
        [Obsolete] public float playbackSpeed = 1;
        public MainModule main { get { return new MainModule { owner = this }; } }
        public void Play() { Play(true); }
        public void Play(bool withChildren) { isPlaying = true; isPaused = false; if (withChildren) foreach (var p in Children()) p.Play(false); }
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren) { isPlaying = false; if (withChildren) foreach (var p in Children()) p.Stop(false); }
        public void Pause() { isPaused = true; }
        public void Clear() { }
        public void Clear(bool withChildren) { }
        public void Simulate(float t) { }
        /// <summary>
        /// IsAlive mirrors isPlaying here, whereas Unity keeps it true after Stop until the emitted
        /// particles have died.
        /// </summary>
        public bool IsAlive() { return isPlaying; }
        IEnumerable<ParticleSystem> Children() { return GetComponentsInChildren<ParticleSystem>(true).Where(p => p != this); }
        public struct MainModule
        {
            internal ParticleSystem owner;
            public float duration { get { return owner.duration; } }
            public bool loop { get { return owner.loop; } set { owner.loop = value; } }
            public float simulationSpeed { get { return owner.playbackSpeed; } set { owner.playbackSpeed = value; } }
        }
    }

    // --- colliders: shapes kept, no physics ---
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public virtual Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
    }
    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero, size = Vector3.one;
        public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Vector3.Scale(size, transform.lossyScale)); } }
    }
    public class SphereCollider : Collider { public Vector3 center; public float radius = 0.5f; }
    public class CapsuleCollider : Collider { public Vector3 center; public float radius = 0.5f, height = 2; }
    public class MeshCollider : Collider { }
    public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    public class CharacterController : Collider
    {
        public float height = 2, radius = 0.5f, stepOffset = 0.3f, slopeLimit = 45, skinWidth = 0.08f;
        public Vector3 center;
        public Vector3 velocity { get; private set; }
        /// <summary>Grounded when the last move went down and was stopped by the ground height (set by whoever plays the engine's part), or when set.</summary>
        public bool isGrounded { get; set; }
        /// <summary>The height of the ground under the controller; a move does not go below it.</summary>
        public float groundHeight = float.NegativeInfinity;
        public CollisionFlags Move(Vector3 motion)
        {
            Vector3 p = transform.position + motion;
            CollisionFlags flags = CollisionFlags.None;
            if (p.y <= groundHeight) { p.y = groundHeight; flags = CollisionFlags.Below; }
            isGrounded = flags == CollisionFlags.Below;
            // velocity is the requested motion over deltaTime even when the ground clamp shortened
            // the move, while Unity reports the movement that actually happened.
            velocity = Time.deltaTime > 0 ? motion / Time.deltaTime : Vector3.zero;
            transform.position = p;
            return flags;
        }
        /// <summary>
        /// The full speed vector is used and no gravity is added, whereas Unity's SimpleMove
        /// ignores the y component and applies gravity itself.
        /// </summary>
        public bool SimpleMove(Vector3 speed) { Move(speed * Time.deltaTime); return isGrounded; }
    }

    public class Rigidbody : Component { public bool isKinematic, useGravity = true; public Vector3 velocity; }

    public static class Gizmos
    {
        public static Color color;
        public static Matrix4x4 matrix = Matrix4x4.identity;
        public static void DrawLine(Vector3 a, Vector3 b) { }
        public static void DrawWireCube(Vector3 c, Vector3 s) { }
        public static void DrawCube(Vector3 c, Vector3 s) { }
        public static void DrawSphere(Vector3 c, float r) { }
        public static void DrawWireSphere(Vector3 c, float r) { }
    }

    public class GUIStyleState { public Color textColor = Color.white; }
    public class GUIStyle { public GUIStyleState normal = new GUIStyleState(); public int fontSize; public TextAnchor alignment; }
    public class GUISkin { public GUIStyle label = new GUIStyle(), button = new GUIStyle(), box = new GUIStyle(); }
    public class GUIContent { public string text; public GUIContent(string t) { text = t; } }
    public static class GUI
    {
        public static GUISkin skin = new GUISkin();
        public static Color color = Color.white;
        public static void Label(Rect r, string text) { }
        public static void Label(Rect r, string text, GUIStyle style) { }
        public static bool Button(Rect r, string text) { return false; }
    }

    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }
    public static class Screen
    {
        public static int width = 1280, height = 720, dpi = 320;
        public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
        public static bool autorotateToPortrait, autorotateToPortraitUpsideDown, autorotateToLandscapeLeft = true, autorotateToLandscapeRight = true;
        public static int sleepTimeout;
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; }
    }
    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    public enum DeviceType { Unknown, Handheld, Console, Desktop }
    public static class SystemInfo
    {
        public static DeviceType deviceType { get { return DeviceType.Handheld; } }
        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
        public static string processorType { get { return System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture.ToString(); } }
        public static int processorCount { get { return Environment.ProcessorCount; } }
        public static int processorFrequency { get { return 0; } }
        public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20); } }
        public static int graphicsMemorySize { get { return 0; } }
        public static string graphicsDeviceName { get { return "none"; } }
        public static string graphicsDeviceVendor { get { return "none"; } }
        public static int graphicsDeviceID { get { return 0; } }
        public static int graphicsDeviceVendorID { get { return 0; } }
        public static string graphicsDeviceVersion { get { return "none"; } }
        public static int graphicsShaderLevel { get { return 0; } }
        [Obsolete] public static int graphicsPixelFillrate { get { return -1; } }
        public static string deviceName { get { return Environment.MachineName; } }
        public static string deviceModel { get { return "stand-in"; } }
        public static string deviceUniqueIdentifier { get { return "stand-in-device"; } }
    }

    public static class QualitySettings
    {
        public static int antiAliasing;
        public static int vSyncCount;
        public static int GetQualityLevel() { return level; }
        public static void SetQualityLevel(int l) { level = l; }
        public static void SetQualityLevel(int l, bool apply) { level = l; }
        static int level = 2;
    }
}
