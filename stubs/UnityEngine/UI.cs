// Stand-in for Unity's UI system (UnityEngine.UI, UnityEngine.EventSystems, UnityEngine.Events):
// widgets keep their values and draw nothing; a tap is delivered to the pointer handlers of the
// object and its parents, as the engine's event system does, unless a raycast-catching graphic
// stretched over the canvas lies above it.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 a);
    public delegate void UnityAction<T0, T1>(T0 a, T1 b);

    /// <summary>An event; its persistent listeners (a target and the name of its method, as set in the editor) are kept
    /// when the object is copied, pointing at the copy.</summary>
    public abstract class UnityEventBase
    {
        internal readonly List<KeyValuePair<Object, string>> persistent = new List<KeyValuePair<Object, string>>();
        public void AddPersistentListener(Object target, string method) { persistent.Add(new KeyValuePair<Object, string>(target, method)); }
        public int GetPersistentEventCount() { return persistent.Count; }
        protected void InvokePersistent()
        {
            foreach (var call in persistent.ToArray()) call.Key.GetType().GetMethod(call.Value, Type.EmptyTypes).Invoke(call.Key, null);
        }
    }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction a) { calls.Add(a); }
        public void RemoveListener(UnityAction a) { calls.Remove(a); }
        public void RemoveAllListeners() { calls.Clear(); }
        public void Invoke() { InvokePersistent(); foreach (var c in calls.ToArray()) c(); }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> a) { calls.Add(a); }
        public void RemoveListener(UnityAction<T0> a) { calls.Remove(a); }
        public void RemoveAllListeners() { calls.Clear(); }
        /// <summary>
        /// Only the listeners added in code are called here. Persistent listeners on this event are
        /// skipped, unlike Unity, whose UnityEvent&lt;T0&gt;.Invoke calls the persistent ones as
        /// well.
        /// </summary>
        public void Invoke(T0 v) { foreach (var c in calls.ToArray()) c(v); }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() { return isActiveAndEnabled; }
        protected virtual void Awake() { }
        protected virtual void OnEnable() { }
        protected virtual void Start() { }
        protected virtual void OnDisable() { }
        protected virtual void OnDestroy() { }
    }

    public class BaseEventData { public GameObject selectedObject; }
    public enum PointerInputButton { Left, Right, Middle }
    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem es) { }
        public Vector2 position, delta, pressPosition;
        public GameObject pointerEnter, pointerPress, rawPointerPress, pointerDrag;
        public int pointerId, clickCount = 1;
        public PointerInputButton button;
        public bool dragging;
        public enum InputButton { Left, Right, Middle }
    }

    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData e); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData e); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData e); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData e); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData e); }
    public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData e); }
    public interface IUpdateSelectedHandler : IEventSystemHandler { void OnUpdateSelected(BaseEventData e); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData e); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData e); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData e); }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }
        public GameObject currentSelectedGameObject { get; private set; }
        public void SetSelectedGameObject(GameObject go) { currentSelectedGameObject = go; }
        /// <summary>
        /// This stub always returns false, unlike Unity, which returns true when the pointer is
        /// over an object that a raycaster hits.
        /// </summary>
        public bool IsPointerOverGameObject() { return false; }

        /// <summary>A tap on the object: down, up and click, each delivered to the nearest object up the tree that handles it.
        /// A shown graphic that catches rays, covers the object's canvas and is drawn above the object takes the tap instead.</summary>
        public static bool Tap(GameObject target)
        {
            if (target == null || !target.activeInHierarchy) return false;
            target = Above(target) ?? target;
            var e = new PointerEventData(current) { pointerPress = target, rawPointerPress = target, pointerEnter = target };
            bool any = Send<IPointerDownHandler>(target, h => h.OnPointerDown(e));
            any |= Send<IPointerUpHandler>(target, h => h.OnPointerUp(e));
            any |= Send<IPointerClickHandler>(target, h => h.OnPointerClick(e));
            return any;
        }

        /// <summary>The topmost graphic after the object in its outermost canvas (drawn later, so above it) that catches rays and
        /// whose RectTransform, and each one above it up to the canvas, is stretched over its parent; null when none is.</summary>
        static GameObject Above(GameObject target)
        {
            Canvas canvas = target.GetComponentsInParent<Canvas>().LastOrDefault();
            if (canvas == null) return null;
            var order = canvas.GetComponentsInChildren<Transform>().ToList();
            return order.Skip(order.IndexOf(target.transform) + 1).Select(t => t.GetComponent<UnityEngine.UI.Graphic>())
                .LastOrDefault(g => g != null && g.isActiveAndEnabled && g.raycastTarget && Covers(g.transform, canvas.transform))?.gameObject;
        }

        static bool Covers(Transform t, Transform canvas)
        {
            for (; t != canvas; t = t.parent)
            {
                var rect = t as RectTransform;
                if (rect == null || rect.anchorMin != Vector2.zero || rect.anchorMax != Vector2.one) return false;
            }
            return true;
        }

        static bool Send<T>(GameObject target, Action<T> call) where T : class
        {
            for (Transform t = target.transform; t != null; t = t.parent)
            {
                var handlers = t.gameObject.GetComponents<Component>().OfType<T>().Where(h => !(h is Behaviour) || ((Behaviour)(object)h).isActiveAndEnabled).ToArray();
                if (handlers.Length == 0) continue;
                foreach (var h in handlers)
                {
                    try { call(h); }
                    catch (Exception ex) { Debug.LogException(ex); }
                }
                return true;
            }
            return false;
        }
    }
}

namespace UnityEngine.UI
{
    public class Font : Object { }
    public enum VerticalWrapMode { Truncate, Overflow }
    public enum HorizontalWrapMode { Wrap, Overflow }
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

    public struct UIVertex
    {
        public Vector3 position, normal;
        public Color32 color;
        public Vector2 uv0, uv1;
        public static UIVertex simpleVert { get { return new UIVertex { color = Color.white }; } }
    }

    public class VertexHelper
    {
        readonly List<UIVertex> verts = new List<UIVertex>();
        readonly List<int> indices = new List<int>();
        public int currentVertCount { get { return verts.Count; } }
        public int currentIndexCount { get { return indices.Count; } }
        public void Clear() { verts.Clear(); indices.Clear(); }
        public void PopulateUIVertex(ref UIVertex v, int i) { v = verts[i]; }
        public void SetUIVertex(UIVertex v, int i) { verts[i] = v; }
        public void AddVert(UIVertex v) { verts.Add(v); }
        public void AddVert(Vector3 p, Color32 c, Vector2 uv) { verts.Add(new UIVertex { position = p, color = c, uv0 = uv }); }
        public void AddTriangle(int a, int b, int c) { indices.Add(a); indices.Add(b); indices.Add(c); }
        public void GetUIVertexStream(List<UIVertex> stream) { stream.Clear(); stream.AddRange(verts); }
        public void AddUIVertexTriangleStream(List<UIVertex> stream) { foreach (var v in stream) { indices.Add(verts.Count); verts.Add(v); } }
    }

    public abstract class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
        Material mat;
        public virtual Material material { get { return mat; } set { mat = value; } }
        public virtual Material materialForRendering { get { return mat; } }
        /// <summary>
        /// Each read makes a new material with a null shader. In Unity the default UI material is
        /// shared and uses the default UI shader.
        /// </summary>
        public static Material defaultGraphicMaterial { get { return new Material((Shader)null); } }
        public RectTransform rectTransform { get { return transform as RectTransform ?? gameObject.AddComponent<RectTransform>(); } }
        public CanvasRenderer canvasRenderer { get { return GetComponent<CanvasRenderer>() ?? gameObject.AddComponent<CanvasRenderer>(); } }
        public Canvas canvas { get { return GetComponentInParent<Canvas>(); } }
        public virtual Texture mainTexture { get { return null; } }
        public virtual void SetAllDirty() { SetVerticesDirty(); }
        /// <summary>Rebuilds the mesh through OnPopulateMesh and the mesh effects on the object.</summary>
        public virtual void SetVerticesDirty()
        {
            var vh = new VertexHelper();
            OnPopulateMesh(vh);
            // The mesh is built at once and then thrown away. Unity only queues the graphic for a
            // rebuild before the canvas draws.
            foreach (var m in GetComponents<BaseMeshEffect>()) if (m.enabled) m.ModifyMesh(vh);
        }
        public virtual void SetMaterialDirty() { }
        public virtual void SetLayoutDirty() { }
        public virtual void SetNativeSize() { }
        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
            vh.Clear();
            Rect r = rectTransform.rect;
            vh.AddVert(new Vector3(r.xMin, r.yMin), color, new Vector2(0, 0));
            vh.AddVert(new Vector3(r.xMin, r.yMax), color, new Vector2(0, 1));
            vh.AddVert(new Vector3(r.xMax, r.yMax), color, new Vector2(1, 1));
            vh.AddVert(new Vector3(r.xMax, r.yMin), color, new Vector2(1, 0));
            vh.AddTriangle(0, 1, 2); vh.AddTriangle(2, 3, 0);
        }
        /// <summary>
        /// The alpha is written into color at once and duration is ignored. Unity instead fades the
        /// CanvasRenderer's alpha over the duration and leaves color unchanged.
        /// </summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { color = new Color(color.r, color.g, color.b, alpha); }
        /// <summary>
        /// Like CrossFadeAlpha here, the color is set at once, and duration and useAlpha are
        /// ignored. Unity fades the CanvasRenderer's color instead.
        /// </summary>
        public void CrossFadeColor(Color c, float duration, bool ignoreTimeScale, bool useAlpha) { color = c; }
    }

    public abstract class MaskableGraphic : Graphic { public bool maskable = true; }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }
        public Sprite sprite;
        public Sprite overrideSprite;
        public Type type;
        public FillMethod fillMethod;
        public float fillAmount = 1;
        public bool preserveAspect, fillClockwise = true;
        public int fillOrigin;
        public override void SetNativeSize() { if (sprite != null) rectTransform.sizeDelta = sprite.rect.size; }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture;
        public Rect uvRect = new Rect(0, 0, 1, 1);
        public override Texture mainTexture { get { return texture; } }
    }

    public class Text : MaskableGraphic
    {
        public string text = "";
        public Font font;
        public int fontSize = 14;
        public FontStyle fontStyle;
        public TextAnchor alignment;
        public bool supportRichText = true, resizeTextForBestFit;
        public float lineSpacing = 1;
        public VerticalWrapMode verticalOverflow;
        public HorizontalWrapMode horizontalOverflow;
        /// <summary>
        /// These sizes are fixed estimates, unlike Unity, which measures the text with its font.
        /// For example, 10 characters at size 14 give a width of 84 and a height of 16.8.
        /// </summary>
        public float preferredWidth { get { return text.Length * fontSize * 0.6f; } }
        public float preferredHeight { get { return fontSize * 1.2f; } }
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
        public Graphic targetGraphic;
        public Image image { get { return targetGraphic as Image ?? GetComponent<Image>(); } set { targetGraphic = value; } }
        public bool IsInteractable() { return interactable; }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        /// <summary>
        /// The pointer button is not checked here. Unity's Button ignores clicks that are not made
        /// with the left button.
        /// </summary>
        public virtual void OnPointerClick(PointerEventData e) { if (IsActive() && IsInteractable()) onClick.Invoke(); }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        bool on;
        public Graphic graphic;
        /// <summary>
        /// Only the value and the event change here; the graphic is not shown or hidden, as Unity's
        /// Toggle does.
        /// </summary>
        public bool isOn { get { return on; } set { if (on == value) return; on = value; onValueChanged.Invoke(value); } }
        public virtual void OnPointerClick(PointerEventData e) { if (IsActive() && IsInteractable()) isOn = !isOn; }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        public float minValue = 0, maxValue = 1;
        public bool wholeNumbers;
        float v;
        public float value
        {
            get { return v; }
            set
            {
                float n = Mathf.Clamp(value, minValue, maxValue);
                if (wholeNumbers) n = Mathf.Round(n);
                if (n == v) return;
                v = n; onValueChanged.Invoke(n);
            }
        }
        public float normalizedValue { get { return maxValue == minValue ? 0 : (v - minValue) / (maxValue - minValue); } set { this.value = minValue + (maxValue - minValue) * value; } }
    }

    /// <summary>
    /// These are plain fields, unlike Unity, which clamps value and size to 0..1 and raises
    /// onValueChanged when value changes.
    /// </summary>
    public class Scrollbar : Selectable { public float value, size; }

    public class ScrollRect : UIBehaviour
    {
        public RectTransform content, viewport;
        public bool horizontal = true, vertical = true;
        public float horizontalNormalizedPosition, verticalNormalizedPosition;
        /// <summary>
        /// The position is only stored. In Unity, setting it moves the content inside the viewport.
        /// </summary>
        public Vector2 normalizedPosition { get { return new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition); } set { horizontalNormalizedPosition = value.x; verticalNormalizedPosition = value.y; } }
        public Vector2 velocity;
        public void StopMovement() { velocity = Vector2.zero; }
    }

    public class InputField : Selectable
    {
        public class SubmitEvent : UnityEvent<string> { }
        public string text = "";
        public SubmitEvent onEndEdit = new SubmitEvent();
    }

    public class Mask : UIBehaviour { public bool showMaskGraphic = true; }
    public class RectMask2D : UIBehaviour { }
    public class LayoutElement : UIBehaviour { public float minWidth, minHeight, preferredWidth, preferredHeight, flexibleWidth, flexibleHeight; public bool ignoreLayout; }
    public class ContentSizeFitter : UIBehaviour { }
    public class CanvasScaler : UIBehaviour { }
    public class GraphicRaycaster : UIBehaviour { }

    public abstract class LayoutGroup : UIBehaviour
    {
        public RectOffset padding = new RectOffset();
        public TextAnchor childAlignment;
        public RectTransform rectTransform { get { return transform as RectTransform ?? gameObject.AddComponent<RectTransform>(); } }
        public virtual void CalculateLayoutInputHorizontal() { }
        public virtual void CalculateLayoutInputVertical() { }
        public virtual void SetLayoutHorizontal() { }
        public virtual void SetLayoutVertical() { }
    }
    public class RectOffset { public int left, right, top, bottom; public int horizontal { get { return left + right; } } public int vertical { get { return top + bottom; } } }
    public class GridLayoutGroup : LayoutGroup
    {
        public enum Constraint { Flexible, FixedColumnCount, FixedRowCount }
        public Vector2 cellSize = new Vector2(100, 100), spacing;
        public Constraint constraint;
        public int constraintCount = 2;
    }
    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup { public float spacing; public bool childForceExpandWidth = true, childForceExpandHeight = true; }
    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }

    public abstract class BaseMeshEffect : UIBehaviour
    {
        public Graphic graphic { get { return GetComponent<Graphic>(); } }
        public abstract void ModifyMesh(VertexHelper vh);
        public virtual void ModifyMesh(Mesh mesh) { }
    }
    public class Shadow : BaseMeshEffect
    {
        public Color effectColor = new Color(0, 0, 0, 0.5f);
        public Vector2 effectDistance = new Vector2(1, -1);
        public bool useGraphicAlpha = true;
        /// <summary>
        /// No vertices are added here, unlike Unity, where Shadow adds an offset, tinted copy of
        /// the mesh.
        /// </summary>
        public override void ModifyMesh(VertexHelper vh) { }
    }
    public class Outline : Shadow { }
}
