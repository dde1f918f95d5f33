// Stand-in for UnityEngine.UI (uGUI) and CanvasGroup: widgets keep their state and raise their events; no drawing, mesh data only.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;
namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum HorizontalWrapMode { Wrap, Overflow }
    public enum VerticalWrapMode { Truncate, Overflow }
    public class CanvasGroup : Behaviour
    {
        float m_Alpha = 1;
        public float alpha { get => m_Alpha; set => m_Alpha = Mathf.Clamp01(value); }
        public bool interactable = true, blocksRaycasts = true, ignoreParentGroups;
    }
    [Serializable]
    public class RectOffset
    {
        public int left, right, top, bottom;
        public RectOffset() { }
        public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
        public int horizontal => left + right;
        public int vertical => top + bottom;
    }
}
namespace UnityEngine.UI
{
    public struct UIVertex
    {
        public Vector3 position, normal;
        public Color32 color;
        public Vector2 uv0, uv1, uv2, uv3;
        public Vector4 tangent;
        public static UIVertex simpleVert => new UIVertex { normal = Vector3.back, tangent = new Vector4(1, 0, 0, -1), color = new Color32(255, 255, 255, 255) };
    }
    public class VertexHelper : IDisposable
    {
        readonly List<UIVertex> m_Verts = new List<UIVertex>();
        readonly List<int> m_Indices = new List<int>();
        public int currentVertCount => m_Verts.Count;
        public int currentIndexCount => m_Indices.Count;
        public void Clear() { m_Verts.Clear(); m_Indices.Clear(); }
        public void Dispose() => Clear();
        public void PopulateUIVertex(ref UIVertex vertex, int i) => vertex = m_Verts[i];
        public void SetUIVertex(UIVertex vertex, int i) => m_Verts[i] = vertex;
        public void AddVert(UIVertex v) => m_Verts.Add(v);
        public void AddVert(Vector3 position, Color32 color, Vector2 uv0) { var v = UIVertex.simpleVert; v.position = position; v.color = color; v.uv0 = uv0; m_Verts.Add(v); }
        public void AddVert(Vector3 position, Color32 color, Vector2 uv0, Vector2 uv1, Vector3 normal, Vector4 tangent) => m_Verts.Add(new UIVertex { position = position, color = color, uv0 = uv0, uv1 = uv1, normal = normal, tangent = tangent });
        public void AddTriangle(int idx0, int idx1, int idx2) { m_Indices.Add(idx0); m_Indices.Add(idx1); m_Indices.Add(idx2); }
        public void AddUIVertexQuad(UIVertex[] verts)
        {
            int s = currentVertCount; foreach (var v in verts) AddVert(v);
            AddTriangle(s, s + 1, s + 2); AddTriangle(s + 2, s + 3, s);
        }
        public void AddUIVertexStream(List<UIVertex> verts, List<int> indices) { int s = currentVertCount; m_Verts.AddRange(verts); if (indices != null) foreach (var i in indices) m_Indices.Add(s + i); }
        public void AddUIVertexTriangleStream(List<UIVertex> verts) { int s = currentVertCount; m_Verts.AddRange(verts); for (int i = 0; i < verts.Count; i++) m_Indices.Add(s + i); }
        public void GetUIVertexStream(List<UIVertex> stream) { stream.Clear(); foreach (var i in m_Indices) stream.Add(m_Verts[i]); }
    }
    public interface IMeshModifier { void ModifyMesh(VertexHelper verts); }

    [RequireComponent(typeof(CanvasRenderer))]
    public abstract class Graphic : UIBehaviour
    {
        static Texture2D s_White;
        protected static Texture2D s_WhiteTexture => s_White ??= new Texture2D(1, 1);
        protected Material m_Material;
        static Material s_Default;
        Color m_Color = Color.white;
        bool m_RaycastTarget = true;
        CanvasRenderer m_CanvasRenderer;
        protected bool useLegacyMeshGeneration { get; set; } = true;
        public virtual Color color { get => m_Color; set => m_Color = value; }
        public virtual bool raycastTarget { get => m_RaycastTarget; set => m_RaycastTarget = value; }
        public virtual Material material { get => m_Material != null ? m_Material : s_Default ??= new Material(Shader.Find("UI/Default")); set => m_Material = value; }
        public virtual Texture mainTexture => s_WhiteTexture;
        public RectTransform rectTransform => transform as RectTransform;
        public Canvas canvas => GetComponentInParent<Canvas>();
        public CanvasRenderer canvasRenderer => m_CanvasRenderer != null ? m_CanvasRenderer : (m_CanvasRenderer = GetComponent<CanvasRenderer>() ?? gameObject.AddComponent<CanvasRenderer>());
        protected virtual void UpdateMaterial() { }
        /// <summary>
        /// In this stub the base mesh is only cleared, while Unity's Graphic fills a quad over the
        /// rect in the graphic's colour; Text, Image and RawImage add no geometry here either, so a
        /// mesh effect sees only what a subclass writes.
        /// </summary>
        protected virtual void OnPopulateMesh(VertexHelper vh) => vh.Clear();
        public virtual void SetNativeSize() { }
        /// <summary>
        /// Both cross-fades set the target on the CanvasRenderer at once and ignore duration and
        /// ignoreTimeScale, whereas Unity tweens over the duration; Toggle's 0.1 second fade below
        /// is therefore instant too.
        /// </summary>
        public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha) => canvasRenderer.SetColor(useAlpha ? targetColor : new Color(targetColor.r, targetColor.g, targetColor.b, canvasRenderer.GetColor().a));
        public virtual void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => canvasRenderer.SetAlpha(alpha);
    }
    public abstract class MaskableGraphic : Graphic
    {
        bool m_Maskable = true;
        public bool maskable { get => m_Maskable; set => m_Maskable = value; }
    }
    public class Text : MaskableGraphic
    {
        protected string m_Text = "";
        Font m_Font;
        public int fontSize = 14;
        public virtual string text { get => m_Text; set => m_Text = value ?? ""; }
        public Font font { get => m_Font; set => m_Font = value; }
        public TextAnchor alignment { get; set; }
        public bool supportRichText { get; set; } = true;
        public float lineSpacing { get; set; } = 1;
        public HorizontalWrapMode horizontalOverflow { get; set; }
        public VerticalWrapMode verticalOverflow { get; set; }
        // No font metrics here: a full-width character counts as fontSize wide, others as half of it.
        float Width(string line) { float w = 0; foreach (var ch in line) w += ch < 0x2E80 ? fontSize * 0.5f : fontSize; return w; }
        string Plain => supportRichText ? System.Text.RegularExpressions.Regex.Replace(m_Text, "<[^>]+>", "") : m_Text;
        public virtual float preferredWidth { get { float m = 0; foreach (var l in Plain.Split('\n')) m = Math.Max(m, Width(l)); return m; } }
        public virtual float preferredHeight
        {
            get
            {
                float lim = horizontalOverflow == HorizontalWrapMode.Wrap && rectTransform != null ? rectTransform.rect.width : 0; int n = 0;
                // Lines are counted from the estimated widths, not laid out with the font: at
                // fontSize 14 a line of four Latin letters is 28 wide, so in a 20-wide rect that
                // wraps it counts as ceil(1.4) = 2 lines, giving a height of 28 at lineSpacing 1.
                foreach (var l in Plain.Split('\n')) n += lim > 0 ? Math.Max(1, (int)Math.Ceiling(Width(l) / lim)) : 1;
                return n * fontSize * lineSpacing;
            }
        }
        public override string ToString() => m_Text;
    }
    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        Sprite m_Sprite;
        float m_FillAmount = 1;
        Sprite m_OverrideSprite;
        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
        public Sprite overrideSprite { get => m_OverrideSprite != null ? m_OverrideSprite : sprite; set => m_OverrideSprite = value; }
        public Type type;
        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }
        public override Texture mainTexture => overrideSprite != null ? overrideSprite.texture : s_WhiteTexture;
        public virtual float preferredWidth => overrideSprite != null ? overrideSprite.rect.width : 0;
        public virtual float preferredHeight => overrideSprite != null ? overrideSprite.rect.height : 0;
        public override void SetNativeSize()
        {
            var s = overrideSprite; if (s == null || rectTransform == null) return;
            rectTransform.anchorMax = rectTransform.anchorMin; rectTransform.sizeDelta = new Vector2(s.rect.width, s.rect.height);
        }
    }
    public class RawImage : MaskableGraphic
    {
        Texture m_Texture;
        public Texture texture { get => m_Texture; set => m_Texture = value; }
        public override Texture mainTexture => m_Texture != null ? m_Texture : s_WhiteTexture;
        public override void SetNativeSize()
        {
            if (m_Texture == null || rectTransform == null) return;
            rectTransform.anchorMax = rectTransform.anchorMin; rectTransform.sizeDelta = new Vector2(m_Texture.width, m_Texture.height);
        }
    }

    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IDeselectHandler
    {
        public enum Transition { None, ColorTint, SpriteSwap, Animation }
        bool m_Interactable = true;
        Graphic m_TargetGraphic;
        /// <summary>
        /// The transition is only stored: nothing here tints targetGraphic, swaps sprites or fires
        /// animator triggers, which Unity's Selectable does on pointer enter, exit, press and
        /// selection.
        /// </summary>
        public Transition transition { get; set; } = Transition.ColorTint;
        public Graphic targetGraphic { get => m_TargetGraphic; set => m_TargetGraphic = value; }
        public Image image { get => m_TargetGraphic as Image; set => m_TargetGraphic = value; }
        public Animator animator => GetComponent<Animator>();
        protected bool isPointerInside { get; set; }
        protected bool isPointerDown { get; set; }
        protected bool hasSelection { get; set; }
        public bool interactable { get => m_Interactable; set { if (m_Interactable == value) return; m_Interactable = value; if (!value && EventSystem.current != null && EventSystem.current.currentSelectedGameObject == gameObject) EventSystem.current.SetSelectedGameObject(null); } }
        // Every CanvasGroup above can switch interaction off, up to one that ignores its parents.
        public virtual bool IsInteractable()
        {
            if (!m_Interactable) return false;
            for (var t = transform; t != null; t = t.parent)
                foreach (var g in t.GetComponents<CanvasGroup>())
                {
                    if (!g.enabled) continue;
                    if (!g.interactable) return false;
                    if (g.ignoreParentGroups) return true;
                }
            return true;
        }
        protected override void OnDisable() { isPointerDown = isPointerInside = hasSelection = false; base.OnDisable(); }
        public virtual void Select() { if (EventSystem.current != null && !EventSystem.current.alreadySelecting) EventSystem.current.SetSelectedGameObject(gameObject); }
        public virtual void OnPointerDown(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            if (IsInteractable() && EventSystem.current != null) EventSystem.current.SetSelectedGameObject(gameObject, eventData);
            isPointerDown = true;
        }
        public virtual void OnPointerUp(PointerEventData eventData) { if (eventData.button == PointerEventData.InputButton.Left) isPointerDown = false; }
        public virtual void OnPointerEnter(PointerEventData eventData) => isPointerInside = true;
        public virtual void OnPointerExit(PointerEventData eventData) => isPointerInside = false;
        public virtual void OnSelect(BaseEventData eventData) => hasSelection = true;
        public virtual void OnDeselect(BaseEventData eventData) => hasSelection = false;
    }
    public class Button : Selectable, IPointerClickHandler, ISubmitHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get => m_OnClick; set => m_OnClick = value; }
        void Press() { if (IsActive() && IsInteractable()) m_OnClick.Invoke(); }
        public virtual void OnPointerClick(PointerEventData eventData) { if (eventData.button == PointerEventData.InputButton.Left) Press(); }
        public virtual void OnSubmit(BaseEventData eventData) => Press();
    }
    public class Toggle : Selectable, IPointerClickHandler, ISubmitHandler
    {
        public enum ToggleTransition { None, Fade }
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        public ToggleTransition toggleTransition = ToggleTransition.Fade;
        public Graphic graphic;
        ToggleGroup m_Group;
        public ToggleEvent onValueChanged = new ToggleEvent();
        bool m_IsOn;
        public ToggleGroup group { get => m_Group; set { SetToggleGroup(value, true); PlayEffect(true); } }
        public bool isOn { get => m_IsOn; set => Set(value, true); }
        void SetToggleGroup(ToggleGroup newGroup, bool setMemberValue)
        {
            var old = m_Group;
            if (m_Group != null) m_Group.UnregisterToggle(this);
            if (setMemberValue) m_Group = newGroup;
            if (newGroup != null && IsActive()) newGroup.RegisterToggle(this);
            if (newGroup != null && newGroup != old && isOn && IsActive()) newGroup.NotifyToggleOn(this);
        }
        void Set(bool value, bool sendCallback)
        {
            if (m_IsOn == value) return;
            m_IsOn = value;
            if (m_Group != null && IsActive() && (m_IsOn || (!m_Group.AnyTogglesOn() && !m_Group.allowSwitchOff)))
            {
                m_IsOn = true; m_Group.NotifyToggleOn(this);
            }
            PlayEffect(toggleTransition == ToggleTransition.None);
            if (sendCallback) onValueChanged.Invoke(m_IsOn);
        }
        void PlayEffect(bool instant) { if (graphic != null) graphic.CrossFadeAlpha(m_IsOn ? 1f : 0f, instant ? 0f : 0.1f, true); }
        protected override void OnEnable() { base.OnEnable(); SetToggleGroup(m_Group, false); PlayEffect(true); }
        protected override void OnDisable() { SetToggleGroup(null, false); base.OnDisable(); }
        void InternalToggle() { if (IsActive() && IsInteractable()) isOn = !isOn; }
        public virtual void OnPointerClick(PointerEventData eventData) { if (eventData.button == PointerEventData.InputButton.Left) InternalToggle(); }
        public virtual void OnSubmit(BaseEventData eventData) => InternalToggle();
    }
    public class ToggleGroup : UIBehaviour
    {
        bool m_AllowSwitchOff;
        public bool allowSwitchOff { get => m_AllowSwitchOff; set => m_AllowSwitchOff = value; }
        readonly List<Toggle> m_Toggles = new List<Toggle>();
        public void NotifyToggleOn(Toggle toggle)
        {
            if (!m_Toggles.Contains(toggle)) throw new ArgumentException($"Toggle {toggle} is not part of ToggleGroup {this}");
            foreach (var t in m_Toggles.ToArray()) if (t != toggle) t.isOn = false;
        }
        public void UnregisterToggle(Toggle toggle) => m_Toggles.Remove(toggle);
        public void RegisterToggle(Toggle toggle) { if (!m_Toggles.Contains(toggle)) m_Toggles.Add(toggle); }
        public bool AnyTogglesOn() => m_Toggles.Exists(t => t.isOn);
    }
    public class InputField : Selectable, IPointerClickHandler, ISubmitHandler, IUpdateSelectedHandler
    {
        public enum ContentType { Standard, Autocorrected, IntegerNumber, DecimalNumber, Alphanumeric, Name, EmailAddress, Password, Pin, Custom }
        public enum CharacterValidation { None, Integer, Decimal, Alphanumeric, Name, EmailAddress }
        public delegate char OnValidateInput(string text, int charIndex, char addedChar);
        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        protected Text m_TextComponent;
        protected Graphic m_Placeholder;
        protected string m_Text = "";
        int m_CharacterLimit;
        ContentType m_ContentType;
        SubmitEvent m_OnEndEdit = new SubmitEvent();
        OnChangeEvent m_OnValueChanged = new OnChangeEvent();
        public Text textComponent { get => m_TextComponent; set { m_TextComponent = value; UpdateLabel(); } }
        public Graphic placeholder { get => m_Placeholder; set { m_Placeholder = value; UpdateLabel(); } }
        public SubmitEvent onEndEdit { get => m_OnEndEdit; set => m_OnEndEdit = value; }
        public OnChangeEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }
        [Obsolete] public OnChangeEvent onValueChange { get => onValueChanged; set => onValueChanged = value; }
        public OnValidateInput onValidateInput { get; set; }
        public int characterLimit { get => m_CharacterLimit; set { m_CharacterLimit = Math.Max(0, value); text = m_Text; } }
        public ContentType contentType { get => m_ContentType; set => m_ContentType = value; }
        public CharacterValidation characterValidation
        {
            get => m_ContentType switch { ContentType.IntegerNumber or ContentType.Pin => CharacterValidation.Integer, ContentType.DecimalNumber => CharacterValidation.Decimal, ContentType.Alphanumeric => CharacterValidation.Alphanumeric, ContentType.Name => CharacterValidation.Name, ContentType.EmailAddress => CharacterValidation.EmailAddress, _ => m_Validation };
            set => m_Validation = value;
        }
        CharacterValidation m_Validation;
        public bool isFocused { get; private set; }
        public string text
        {
            get => m_Text;
            set
            {
                var v = value ?? "";
                if (characterValidation != CharacterValidation.None || onValidateInput != null)
                {
                    var sb = new System.Text.StringBuilder();
                    foreach (var ch in v) { var c = Validate(sb.ToString(), sb.Length, ch); if (c != 0) sb.Append(c); }
                    v = sb.ToString();
                }
                if (m_CharacterLimit > 0 && v.Length > m_CharacterLimit) v = v.Substring(0, m_CharacterLimit);
                if (m_Text == v) return;
                m_Text = v;
                UpdateLabel(); m_OnValueChanged.Invoke(m_Text);
            }
        }
        protected char Validate(string t, int pos, char ch)
        {
            if (onValidateInput != null) return onValidateInput(t, pos, ch);
            switch (characterValidation)
            {
                case CharacterValidation.Integer: return char.IsDigit(ch) || (ch == '-' && pos == 0 && !t.Contains("-")) ? ch : '\0';
                case CharacterValidation.Decimal: return char.IsDigit(ch) || (ch == '-' && pos == 0 && !t.Contains("-")) || (ch == '.' && !t.Contains(".")) ? ch : '\0';
                case CharacterValidation.Alphanumeric: return ch < 128 && char.IsLetterOrDigit(ch) ? ch : '\0';
            }
            // Name and EmailAddress fall through to here and keep every character, while Unity
            // filters both and capitalises words for Name.
            return ch;
        }
        protected void UpdateLabel()
        {
            if (m_TextComponent != null) m_TextComponent.text = m_ContentType == ContentType.Password ? new string('*', m_Text.Length) : m_Text;
            if (m_Placeholder != null) m_Placeholder.enabled = string.IsNullOrEmpty(m_Text);
        }
        /// <summary>
        /// Focus is taken at once here; Unity defers activation to its next LateUpdate, so
        /// isFocused turns true a frame later there, and Unity also refuses when textComponent or
        /// its font is missing.
        /// </summary>
        public void ActivateInputField() { if (IsActive() && IsInteractable()) { isFocused = true; } }
        // Leaving the field ends the edit, which Unity reports through onEndEdit.
        public void DeactivateInputField() { if (!isFocused) return; isFocused = false; m_OnEndEdit.Invoke(m_Text); }
        protected override void OnEnable() { base.OnEnable(); UpdateLabel(); }
        protected override void OnDisable() { DeactivateInputField(); base.OnDisable(); }
        public override void OnSelect(BaseEventData eventData) { base.OnSelect(eventData); ActivateInputField(); }
        public override void OnDeselect(BaseEventData eventData) { DeactivateInputField(); base.OnDeselect(eventData); }
        public virtual void OnPointerClick(PointerEventData eventData) { if (eventData.button == PointerEventData.InputButton.Left) ActivateInputField(); }
        public virtual void OnSubmit(BaseEventData eventData) { if (IsActive() && IsInteractable() && !isFocused) ActivateInputField(); }
        /// <summary>
        /// Empty in this stub, whereas Unity reads keyboard events here; typed characters never
        /// reach the field, and text changes only through the text property.
        /// </summary>
        public virtual void OnUpdateSelected(BaseEventData eventData) { }
    }
    public class Slider : Selectable, IDragHandler, IInitializePotentialDragHandler
    {
        public enum Direction { LeftToRight, RightToLeft, BottomToTop, TopToBottom }
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        float m_MinValue, m_MaxValue = 1, m_Value;
        bool m_WholeNumbers;
        /// <summary>
        /// fillRect and handleRect are never moved in this stub; Unity re-anchors them to the value
        /// on every change.
        /// </summary>
        public RectTransform fillRect, handleRect;
        public Direction direction { get; set; }
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();
        public float minValue { get => m_MinValue; set { m_MinValue = value; Set(m_Value, true); } }
        public float maxValue { get => m_MaxValue; set { m_MaxValue = value; Set(m_Value, true); } }
        public bool wholeNumbers { get => m_WholeNumbers; set { m_WholeNumbers = value; Set(m_Value, true); } }
        public virtual float value { get => m_WholeNumbers ? Mathf.Round(m_Value) : m_Value; set => Set(value, true); }
        public float normalizedValue { get => Mathf.Approximately(minValue, maxValue) ? 0 : Mathf.InverseLerp(minValue, maxValue, value); set => this.value = Mathf.Lerp(minValue, maxValue, value); }
        float ClampValue(float input) { var v = Mathf.Clamp(input, minValue, maxValue); return m_WholeNumbers ? Mathf.Round(v) : v; }
        protected virtual void Set(float input, bool sendCallback)
        {
            var v = ClampValue(input); if (m_Value == v) return;
            m_Value = v; if (sendCallback) onValueChanged.Invoke(v);
        }
        /// <summary>
        /// Dragging leaves the value unchanged here, and a pointer press does not jump to the
        /// clicked point either; Unity sets the value from the pointer in both cases.
        /// </summary>
        public virtual void OnDrag(PointerEventData eventData) { }
        public virtual void OnInitializePotentialDrag(PointerEventData eventData) => eventData.useDragThreshold = false;
    }
    public class Scrollbar : Selectable, IBeginDragHandler, IDragHandler, IInitializePotentialDragHandler
    {
        public enum Direction { LeftToRight, RightToLeft, BottomToTop, TopToBottom }
        [Serializable] public class ScrollEvent : UnityEvent<float> { }
        float m_Value, m_Size = 0.2f;
        int m_NumberOfSteps;
        public RectTransform handleRect;
        public Direction direction { get; set; }
        public ScrollEvent onValueChanged { get; set; } = new ScrollEvent();
        public float size { get => m_Size; set => m_Size = Mathf.Clamp01(value); }
        public int numberOfSteps { get => m_NumberOfSteps; set { m_NumberOfSteps = value; Set(m_Value); } }
        public float value { get { var v = m_Value; if (m_NumberOfSteps > 1) v = Mathf.Round(v * (m_NumberOfSteps - 1)) / (m_NumberOfSteps - 1); return v; } set => Set(value); }
        void Set(float input) { var old = value; m_Value = Mathf.Clamp01(input); if (old != value) onValueChanged.Invoke(value); }
        /// <summary>
        /// These drag handlers do nothing and handleRect is never sized or moved, unlike Unity,
        /// where dragging the handle sets value and value places the handle.
        /// </summary>
        public virtual void OnBeginDrag(PointerEventData eventData) { }
        public virtual void OnDrag(PointerEventData eventData) { }
        public virtual void OnInitializePotentialDrag(PointerEventData eventData) => eventData.useDragThreshold = false;
    }
    public class ScrollRect : UIBehaviour, IInitializePotentialDragHandler, IBeginDragHandler, IEndDragHandler, IDragHandler, IScrollHandler
    {
        [Serializable] public class ScrollRectEvent : UnityEvent<Vector2> { }
        RectTransform m_Content, m_Viewport;
        public RectTransform content { get => m_Content; set => m_Content = value; }
        public RectTransform viewport { get => m_Viewport; set => m_Viewport = value; }
        public bool horizontal { get; set; } = true;
        public bool vertical { get; set; } = true;
        public float scrollSensitivity { get; set; } = 1;
        public Scrollbar horizontalScrollbar { get; set; }
        public Scrollbar verticalScrollbar { get; set; }
        public ScrollRectEvent onValueChanged { get; set; } = new ScrollRectEvent();
        /// <summary>
        /// Velocity is only stored: there is no inertia, elasticity or movement-type clamping, so
        /// content stays wherever a drag or scroll puts it, even past its edges.
        /// </summary>
        public Vector2 velocity { get; set; }
        protected RectTransform viewRect => m_Viewport != null ? m_Viewport : transform as RectTransform;
        Vector2 m_PointerStart, m_ContentStart;
        bool m_Dragging;
        public void StopMovement() => velocity = Vector2.zero;
        // As Unity: the content's bounds against the view's, in the view's space.
        Bounds ContentBounds()
        {
            var r = m_Content.rect; var v = viewRect; Vector3 P(float x, float y) => v.InverseTransformPoint(m_Content.TransformPoint(new Vector3(x, y)));
            var b = new Bounds(P(r.xMin, r.yMin), Vector3.zero); b.Encapsulate(P(r.xMax, r.yMax)); b.Encapsulate(P(r.xMin, r.yMax)); b.Encapsulate(P(r.xMax, r.yMin));
            return b;
        }
        Bounds ViewBounds => new Bounds(viewRect.rect.center, viewRect.rect.size);
        float GetNormalized(int axis)
        {
            if (m_Content == null || viewRect == null) return 0;
            var cb = ContentBounds(); var vb = ViewBounds; float hidden = cb.size[axis] - vb.size[axis];
            return hidden <= 0 ? (vb.min[axis] > cb.min[axis] ? 1 : 0) : (vb.min[axis] - cb.min[axis]) / hidden;
        }
        void SetNormalized(float value, int axis)
        {
            if (m_Content == null || viewRect == null) return;
            var cb = ContentBounds(); var vb = ViewBounds; float hidden = cb.size[axis] - vb.size[axis];
            var p = m_Content.localPosition; float np = p[axis] + vb.min[axis] - value * hidden - cb.min[axis];
            if (Mathf.Abs(p[axis] - np) <= 0.01f) return;
            p[axis] = np; m_Content.localPosition = p; velocity = Vector2.zero; Changed();
        }
        public float horizontalNormalizedPosition { get => GetNormalized(0); set => SetNormalized(value, 0); }
        public float verticalNormalizedPosition { get => GetNormalized(1); set => SetNormalized(value, 1); }
        public Vector2 normalizedPosition { get => new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition); set { horizontalNormalizedPosition = value.x; verticalNormalizedPosition = value.y; } }
        protected virtual void SetContentAnchoredPosition(Vector2 position)
        {
            if (m_Content == null) return;
            var p = m_Content.anchoredPosition;
            if (!horizontal) position.x = p.x;
            if (!vertical) position.y = p.y;
            if (position == p) return;
            m_Content.anchoredPosition = position; Changed();
        }
        void Changed()
        {
            if (horizontalScrollbar != null) horizontalScrollbar.value = horizontalNormalizedPosition;
            if (verticalScrollbar != null) verticalScrollbar.value = verticalNormalizedPosition;
            onValueChanged.Invoke(normalizedPosition);
        }
        public virtual void OnInitializePotentialDrag(PointerEventData eventData) { if (eventData.button == PointerEventData.InputButton.Left) velocity = Vector2.zero; }
        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left || !IsActive() || m_Content == null) return;
            m_PointerStart = eventData.position; m_ContentStart = m_Content.anchoredPosition; m_Dragging = true;
        }
        /// <summary>
        /// The offset is in raw screen pixels, whereas Unity first converts pointer positions into
        /// the viewport's local space, so on a scaled canvas the content moves by a different
        /// amount here.
        /// </summary>
        public virtual void OnDrag(PointerEventData eventData) { if (m_Dragging && IsActive()) SetContentAnchoredPosition(m_ContentStart + (eventData.position - m_PointerStart)); }
        public virtual void OnEndDrag(PointerEventData eventData) { if (eventData.button == PointerEventData.InputButton.Left) m_Dragging = false; }
        public virtual void OnScroll(PointerEventData data)
        {
            if (!IsActive() || m_Content == null) return;
            // For a rect that scrolls on one axis only, Unity maps the larger wheel axis onto that
            // axis; here the other component is simply dropped by SetContentAnchoredPosition.
            var d = data.scrollDelta; d.y *= -1;
            SetContentAnchoredPosition(m_Content.anchoredPosition + d * scrollSensitivity);
        }
    }
    public class Dropdown : Selectable, IPointerClickHandler, ISubmitHandler, ICancelHandler
    {
        [Serializable] public class OptionData
        {
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
            public OptionData(Sprite image) { this.image = image; }
            public OptionData(string text, Sprite image) { this.text = text; this.image = image; }
            public string text { get; set; }
            public Sprite image { get; set; }
        }
        [Serializable] public class DropdownEvent : UnityEvent<int> { }
        int m_Value;
        public RectTransform template { get; set; }
        public Text captionText { get; set; }
        public Image captionImage { get; set; }
        public Text itemText { get; set; }
        public Image itemImage { get; set; }
        public List<OptionData> options { get; set; } = new List<OptionData>();
        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();
        public bool IsExpanded { get; private set; }
        public int value
        {
            get => m_Value;
            set { if (value == m_Value || options.Count == 0) return; m_Value = Mathf.Clamp(value, 0, options.Count - 1); RefreshShownValue(); onValueChanged.Invoke(m_Value); }
        }
        public void RefreshShownValue()
        {
            var d = m_Value >= 0 && m_Value < options.Count ? options[m_Value] : new OptionData();
            if (captionText != null) captionText.text = d.text ?? "";
            if (captionImage != null) { captionImage.sprite = d.image; captionImage.enabled = d.image != null; }
        }
        public void AddOptions(List<OptionData> o) { options.AddRange(o); RefreshShownValue(); }
        public void AddOptions(List<string> o) { foreach (var s in o) options.Add(new OptionData(s)); RefreshShownValue(); }
        public void AddOptions(List<Sprite> o) { foreach (var s in o) options.Add(new OptionData(s)); RefreshShownValue(); }
        public void ClearOptions() { options.Clear(); m_Value = 0; RefreshShownValue(); }
        /// <summary>
        /// Show only sets IsExpanded: no list is built from template, itemText or itemImage, so an
        /// option can be chosen only by setting value, while Unity instantiates the list and its
        /// items.
        /// </summary>
        public void Show() { if (IsActive() && IsInteractable()) IsExpanded = true; }
        public void Hide() => IsExpanded = false;
        protected override void Start() { base.Start(); RefreshShownValue(); }
        public virtual void OnPointerClick(PointerEventData eventData) => Show();
        public virtual void OnSubmit(BaseEventData eventData) => Show();
        public virtual void OnCancel(BaseEventData eventData) => Hide();
    }
    /// <summary>
    /// Neither mask clips anything here or hides children from pointer events, unlike Unity's Mask
    /// and RectMask2D.
    /// </summary>
    public class Mask : UIBehaviour
    {
        public bool showMaskGraphic { get; set; } = true;
    }
    public class RectMask2D : UIBehaviour { }

    public interface ILayoutElement { }
    public interface ILayoutController { void SetLayoutHorizontal(); void SetLayoutVertical(); }
    public interface ILayoutGroup : ILayoutController { }
    public interface ILayoutSelfController : ILayoutController { }
    // No layout pass runs here: groups and fitters keep their settings, children keep the positions given to them.
    public abstract class LayoutGroup : UIBehaviour, ILayoutElement, ILayoutGroup
    {
        protected RectOffset m_Padding = new RectOffset();
        public RectOffset padding { get => m_Padding; set => m_Padding = value; }
        public TextAnchor childAlignment { get; set; }
        protected RectTransform rectTransform => transform as RectTransform;
        public virtual void SetLayoutHorizontal() { }
        public virtual void SetLayoutVertical() { }
    }
    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        public float spacing { get; set; }
        public bool childForceExpandWidth { get; set; } = true;
        public bool childForceExpandHeight { get; set; } = true;
        public bool childControlWidth { get; set; } = true;
        public bool childControlHeight { get; set; } = true;
    }
    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
    public class GridLayoutGroup : LayoutGroup
    {
        public enum Corner { UpperLeft, UpperRight, LowerLeft, LowerRight }
        public enum Axis { Horizontal, Vertical }
        public enum Constraint { Flexible, FixedColumnCount, FixedRowCount }
        public Corner startCorner { get; set; }
        public Axis startAxis { get; set; }
        public Vector2 cellSize { get; set; } = new Vector2(100, 100);
        public Vector2 spacing { get; set; }
        public Constraint constraint { get; set; }
        public int constraintCount { get; set; } = 2;
    }
    public class ContentSizeFitter : UIBehaviour, ILayoutSelfController
    {
        public enum FitMode { Unconstrained, MinSize, PreferredSize }
        public FitMode horizontalFit { get; set; }
        public FitMode verticalFit { get; set; }
        public virtual void SetLayoutHorizontal() { }
        public virtual void SetLayoutVertical() { }
    }
    public class LayoutElement : UIBehaviour, ILayoutElement
    {
        public bool ignoreLayout { get; set; }
        public float minWidth { get; set; } = -1;
        public float minHeight { get; set; } = -1;
        public float preferredWidth { get; set; } = -1;
        public float preferredHeight { get; set; } = -1;
        public float flexibleWidth { get; set; } = -1;
        public float flexibleHeight { get; set; } = -1;
    }
    public static class LayoutRebuilder
    {
        /// <summary>
        /// Both calls are empty here; in Unity the first recomputes the layout under the root at
        /// once and the second queues it for the next canvas update.
        /// </summary>
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
        public static void MarkLayoutForRebuild(RectTransform rect) { }
    }
    public class CanvasScaler : UIBehaviour
    {
        public enum ScaleMode { ConstantPixelSize, ScaleWithScreenSize, ConstantPhysicalSize }
        public enum ScreenMatchMode { MatchWidthOrHeight, Expand, Shrink }
        public ScaleMode uiScaleMode { get; set; }
        /// <summary>
        /// None of these settings scale the canvas in this stub; Unity's CanvasScaler writes a
        /// computed scaleFactor to the canvas every update.
        /// </summary>
        public float scaleFactor { get; set; } = 1;
        public float referencePixelsPerUnit { get; set; } = 100;
        public Vector2 referenceResolution { get; set; } = new Vector2(800, 600);
        public ScreenMatchMode screenMatchMode { get; set; }
        public float matchWidthOrHeight { get; set; }
    }
    public class GraphicRaycaster : BaseRaycaster
    {
        public enum BlockingObjects { None, TwoD, ThreeD, All }
        public bool ignoreReversedGraphics { get; set; } = true;
        public BlockingObjects blockingObjects { get; set; }
        /// <summary>
        /// A ScreenSpaceCamera canvas without a worldCamera gives Camera.main here, whereas Unity's
        /// GraphicRaycaster returns null in that case, as it does for an overlay canvas.
        /// </summary>
        public override Camera eventCamera { get { var c = GetComponent<Canvas>(); return c == null || c.renderMode == RenderMode.ScreenSpaceOverlay ? null : c.worldCamera ?? Camera.main; } }
        // There is no picture to hit: pointer events reach objects by path through the host.
        public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList) { }
    }
    public abstract class BaseMeshEffect : UIBehaviour, IMeshModifier
    {
        public Graphic graphic => GetComponent<Graphic>();
        public abstract void ModifyMesh(VertexHelper vh);
    }
    public class Shadow : BaseMeshEffect
    {
        public Color effectColor { get; set; } = new Color(0, 0, 0, 0.5f);
        public Vector2 effectDistance { get; set; } = new Vector2(1, -1);
        public bool useGraphicAlpha { get; set; } = true;
        // Puts a shifted, recoloured copy of the stream under the original.
        protected void ApplyShadowZeroAlloc(List<UIVertex> verts, Color32 color, int start, int end, float x, float y)
        {
            for (int i = start; i < end; i++)
            {
                var v = verts[i]; verts.Add(v); v.position += new Vector3(x, y, 0);
                var c = color; if (useGraphicAlpha) c.a = (byte)(c.a * verts[i].color.a / 255); v.color = c; verts[i] = v;
            }
        }
        public override void ModifyMesh(VertexHelper vh)
        {
            if (!IsActive()) return;
            var s = new List<UIVertex>(); vh.GetUIVertexStream(s);
            ApplyShadowZeroAlloc(s, effectColor, 0, s.Count, effectDistance.x, effectDistance.y);
            vh.Clear(); vh.AddUIVertexTriangleStream(s);
        }
    }
    public class Outline : Shadow
    {
        public override void ModifyMesh(VertexHelper vh)
        {
            if (!IsActive()) return;
            var s = new List<UIVertex>(); vh.GetUIVertexStream(s); int n = s.Count, start = 0;
            foreach (var (x, y) in new[] { (1, 1), (1, -1), (-1, 1), (-1, -1) })
            { ApplyShadowZeroAlloc(s, effectColor, start, start + n, effectDistance.x * x, effectDistance.y * y); start += n; }
            vh.Clear(); vh.AddUIVertexTriangleStream(s);
        }
    }
}
