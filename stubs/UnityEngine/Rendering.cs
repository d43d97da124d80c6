// Stand-in for Unity's rendering types: Renderer, MeshRenderer, SpriteRenderer, LineRenderer,
// Material, Shader, Texture, Sprite, Font, Camera, Canvas, RectTransformUtility, TextMesh, Screen,
// Cursor, ScaleMode, AnimationClip and AnimationCurve. Plain objects that store what they are given
// and draw nothing. Own code, written from the project's callers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField]
        private bool enabled_ = true;

        /// <summary>The renderer's material slots; each starts with a material of its own.</summary>
        [SerializeField]
        private Material[] materials_ = { new Material((Shader)null) { name = "Default-Material" } };

        public bool enabled
        {
            get { return enabled_; }
            set { enabled_ = value; }
        }

        public Material sharedMaterial
        {
            get { return materials_.Length == 0 ? null : materials_[0]; }
            set
            {
                if (materials_.Length == 0)
                {
                    materials_ = new Material[1];
                }
                materials_[0] = value;
            }
        }

        /// <summary>
        /// The first material, copied for this renderer the first time it is asked for, so that
        /// changing it leaves other renderers alone.
        /// </summary>
        public Material material
        {
            get
            {
                if (materials_.Length == 0)
                {
                    return null;
                }
                return materials_[0] = OwnInstance(materials_[0]);
            }
            set
            {
                sharedMaterial = value;
            }
        }

        /// <summary>Every material, each copied for this renderer as material does.</summary>
        public Material[] materials
        {
            get
            {
                for (int i = 0; i < materials_.Length; ++i)
                {
                    materials_[i] = OwnInstance(materials_[i]);
                }
                return (Material[])materials_.Clone();
            }
            set
            {
                materials_ = value == null ? new Material[0] : (Material[])value.Clone();
            }
        }

        private Material OwnInstance(Material shared)
        {
            if (shared != null && shared.owner_ == this)
            {
                return shared;
            }
            var instance = shared == null ? new Material((Shader)null) { name = "Default-Material" } : new Material(shared);
            instance.name += " (Instance)";
            instance.owner_ = this;
            return instance;
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
    }

    public class LineRenderer : Renderer
    {
        private Vector3[] positions_ = new Vector3[2];

        public bool useWorldSpace { get; set; } = true;

        public int positionCount
        {
            get { return positions_.Length; }
            set { System.Array.Resize(ref positions_, value); }
        }

        public void SetPosition(int index, Vector3 position)
        {
            positions_[index] = position;
        }

        public void SetPositions(Vector3[] positions)
        {
            positions_ = (Vector3[])positions.Clone();
        }
    }

    /// <summary>Stores colours, textures, keywords and the render queue; shades nothing.</summary>
    public class Material : Object
    {
        private static readonly int colorId_ = Shader.PropertyToID("_Color");
        private static readonly int mainTextureId_ = Shader.PropertyToID("_MainTex");

        private readonly Dictionary<int, Color> colors_ = new Dictionary<int, Color>();
        private readonly Dictionary<int, Texture> textures_ = new Dictionary<int, Texture>();
        private readonly HashSet<string> keywords_ = new HashSet<string>();

        /// <summary>The renderer that this material was copied for, if any.</summary>
        internal Renderer owner_;

        public Material(Shader shader)
        {
            this.shader = shader;
            name = shader == null ? string.Empty : shader.name;
            colors_[colorId_] = Color.white;
        }

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            renderQueue = source.renderQueue;
            colors_ = new Dictionary<int, Color>(source.colors_);
            textures_ = new Dictionary<int, Texture>(source.textures_);
            keywords_ = new HashSet<string>(source.keywords_);
        }

        public Shader shader { get; set; }

        /// <summary>Geometry (2000) unless set.</summary>
        public int renderQueue { get; set; } = 2000;

        public Color color
        {
            get { return GetColor(colorId_); }
            set { SetColor(colorId_, value); }
        }

        public Texture mainTexture
        {
            get { return textures_.TryGetValue(mainTextureId_, out var texture) ? texture : null; }
            set { textures_[mainTextureId_] = value; }
        }

        public void SetColor(int nameID, Color value)
        {
            colors_[nameID] = value;
        }

        public Color GetColor(int nameID)
        {
            return colors_.TryGetValue(nameID, out var value) ? value : new Color(0f, 0f, 0f, 0f);
        }

        public void EnableKeyword(string keyword)
        {
            keywords_.Add(keyword);
        }
    }

    /// <summary>Property ids, and the global shader values stored as they are given.</summary>
    public class Shader : Object
    {
        private static readonly Dictionary<string, int> ids_ = new Dictionary<string, int>();
        private static readonly Dictionary<int, float> globalFloats_ = new Dictionary<int, float>();
        private static readonly Dictionary<int, Vector4> globalVectors_ = new Dictionary<int, Vector4>();

        /// <summary>The same id for the same name, for as long as the process runs.</summary>
        public static int PropertyToID(string name)
        {
            lock (ids_)
            {
                if (!ids_.TryGetValue(name, out var id))
                {
                    id = ids_.Count + 1;
                    ids_[name] = id;
                }
                return id;
            }
        }

        public static void SetGlobalFloat(string name, float value)
        {
            globalFloats_[PropertyToID(name)] = value;
        }

        public static void SetGlobalVector(string name, Vector4 value)
        {
            globalVectors_[PropertyToID(name)] = value;
        }
    }

    public class Texture : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class Font : Object
    {
    }

    public class Camera : Behaviour
    {
        [SerializeField]
        private int cullingMask_ = -1;

        [SerializeField]
        private float fieldOfView_ = 60f;

        /// <summary>The layers drawn, one bit a layer; every layer (-1) unless set.</summary>
        public int cullingMask
        {
            get { return cullingMask_; }
            set { cullingMask_ = value; }
        }

        /// <summary>The vertical field of view in degrees.</summary>
        public float fieldOfView
        {
            get { return fieldOfView_; }
            set { fieldOfView_ = value; }
        }

        /// <summary>The first enabled camera, on an active object tagged "MainCamera", in the scene.</summary>
        public static Camera main
        {
            get
            {
                return PlayerLoop.SceneObjects
                    .Where(o => o.activeInHierarchy && o.CompareTag("MainCamera"))
                    .SelectMany(o => o.GetComponents<Camera>())
                    .FirstOrDefault(c => c.enabled);
            }
        }

        /// <summary>The world direction of the ray through a screen point (pixels, origin bottom left).</summary>
        internal Vector3 ScreenPointDirection(Vector2 screenPoint)
        {
            var halfHeight = Mathf.Tan(fieldOfView_ * 0.5f * Mathf.Deg2Rad);
            var aspect = Screen.height == 0 ? 1f : (float)Screen.width / Screen.height;
            var x = (screenPoint.x / Screen.width * 2f - 1f) * halfHeight * aspect;
            var y = (screenPoint.y / Screen.height * 2f - 1f) * halfHeight;
            return transform.rotation * new Vector3(x, y, 1f);
        }
    }

    public enum RenderMode
    {
        ScreenSpaceOverlay,
        ScreenSpaceCamera,
        WorldSpace
    }

    public class Canvas : Behaviour
    {
        [SerializeField]
        private RenderMode renderMode_ = RenderMode.ScreenSpaceOverlay;

        [SerializeField]
        private float scaleFactor_ = 1f;

        public RenderMode renderMode
        {
            get { return renderMode_; }
            set { renderMode_ = value; }
        }

        public float scaleFactor
        {
            get { return scaleFactor_; }
            set { scaleFactor_ = value; }
        }

        public Camera worldCamera { get; set; }

        /// <summary>No other Canvas above it in the hierarchy.</summary>
        public bool isRootCanvas
        {
            get
            {
                for (var t = transform.parent; t != null; t = t.parent)
                {
                    if (t.GetComponent<Canvas>() != null)
                    {
                        return false;
                    }
                }
                return true;
            }
        }
    }

    public static class RectTransformUtility
    {
        /// <summary>
        /// The point of the rectangle's plane under a screen point, in the rectangle's local space.
        /// Without a camera (an overlay canvas) screen pixels are world units; with one, the ray from
        /// the camera through the point meets the plane, and false is returned when it does not.
        /// </summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = Vector2.zero;
            if (cam == null)
            {
                localPoint = rect.InverseTransformPoint(new Vector3(screenPoint.x, screenPoint.y, rect.position.z));
                return true;
            }
            var origin = cam.transform.position;
            var direction = cam.ScreenPointDirection(screenPoint);
            var normal = rect.rotation * Vector3.forward;
            var facing = Vector3.Dot(direction, normal);
            if (Mathf.Abs(facing) < 1e-6f)
            {
                return false;
            }
            var distance = Vector3.Dot(rect.position - origin, normal) / facing;
            if (distance < 0f)
            {
                return false;
            }
            localPoint = rect.InverseTransformPoint(origin + direction * distance);
            return true;
        }
    }

    public class TextMesh : Component
    {
        [SerializeField]
        private string text_ = string.Empty;

        public string text
        {
            get { return text_; }
            set { text_ = value; }
        }
    }

    /// <summary>The window; SetResolution stores what it is given.</summary>
    public static class Screen
    {
        /// <summary>The window's width in pixels.</summary>
        public static int width { get; set; } = 1920;

        /// <summary>The window's height in pixels.</summary>
        public static int height { get; set; } = 1080;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
    }

    public enum ScaleMode
    {
        StretchToFill,
        ScaleAndCrop,
        ScaleToFit
    }

    /// <summary>Keys sorted by time; evaluates nothing.</summary>
    public class AnimationCurve
    {
        private Keyframe[] keys_;

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys;
        }

        public Keyframe[] keys
        {
            get { return (Keyframe[])keys_.Clone(); }
            set { keys_ = (value ?? new Keyframe[0]).OrderBy(k => k.time).ToArray(); }
        }
    }

    /// <summary>Stores the curves given to SetCurve; Curves and GetCurve read them back.</summary>
    public class AnimationClip : Object
    {
        private readonly List<Curve> curves_ = new List<Curve>();

        public AnimationClip()
        {
            name = string.Empty;
        }

        public bool legacy { get; set; }

        /// <summary>The bound curves, in the order they were first set.</summary>
        public IReadOnlyList<Curve> Curves
        {
            get { return curves_.AsReadOnly(); }
        }

        /// <summary>Binds a curve to a property; a null curve removes the binding.</summary>
        public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
        {
            var index = curves_.FindIndex(c => c.RelativePath == relativePath && c.Type == type && c.PropertyName == propertyName);
            if (curve == null)
            {
                if (index >= 0)
                {
                    curves_.RemoveAt(index);
                }
                return;
            }
            var binding = new Curve(relativePath, type, propertyName, curve);
            if (index >= 0)
            {
                curves_[index] = binding;
            }
            else
            {
                curves_.Add(binding);
            }
        }

        /// <summary>The curve bound to that property, or null.</summary>
        public AnimationCurve GetCurve(string relativePath, Type type, string propertyName)
        {
            var binding = curves_.Find(c => c.RelativePath == relativePath && c.Type == type && c.PropertyName == propertyName);
            return binding == null ? null : binding.AnimationCurve;
        }

        public sealed class Curve
        {
            internal Curve(string relativePath, Type type, string propertyName, AnimationCurve animationCurve)
            {
                RelativePath = relativePath;
                Type = type;
                PropertyName = propertyName;
                AnimationCurve = animationCurve;
            }

            public string RelativePath { get; }

            public Type Type { get; }

            public string PropertyName { get; }

            public AnimationCurve AnimationCurve { get; }
        }
    }
}
