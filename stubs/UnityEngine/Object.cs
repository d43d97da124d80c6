// Stand-in for Unity's object model (Object, GameObject, Component, Behaviour, MonoBehaviour,
// ScriptableObject and the serialization attributes): own code, written from the project's callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private static int nextInstanceId_ = 1;
        private readonly int instanceId_ = nextInstanceId_++;
        internal bool destroyed_;

        public virtual string name { get; set; }

        public int GetInstanceID()
        {
            return instanceId_;
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other) || (other == null && destroyed_);
        }

        public override int GetHashCode()
        {
            return instanceId_;
        }

        public override string ToString()
        {
            // The type's short name is written here, as "Cube (GameObject)", whereas Unity writes
            // the full type name, as "Cube (UnityEngine.GameObject)".
            return name + " (" + GetType().Name + ")";
        }

        public static bool operator ==(Object a, Object b)
        {
            var aNull = ReferenceEquals(a, null) || a.destroyed_;
            var bNull = ReferenceEquals(b, null) || b.destroyed_;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return o != null;
        }

        /// <summary>
        /// Destroys at once: `== null` holds afterwards. A GameObject takes its children and
        /// components with it; a Component leaves its GameObject.
        /// </summary>
        public static void Destroy(Object obj)
        {
            // Unity only destroys the object after the current Update loop, so there `== null`
            // turns true later; in this stub it holds as soon as Destroy returns.
            if (obj == null)
            {
                return;
            }
            if (obj is GameObject gameObject)
            {
                gameObject.DestroyHierarchy();
            }
            else if (obj is Component component)
            {
                component.gameObject.RemoveComponent(component);
            }
            else
            {
                obj.destroyed_ = true;
            }
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Clone(original, parent, false, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Clone(original, null, false, Tuple.Create(position, rotation));
        }

        private static T Clone<T>(T original, Transform parent, bool worldSpace, Tuple<Vector3, Quaternion> pose) where T : Object
        {
            var sourceObject = original is Component c ? c.gameObject : original as GameObject;
            // Only a GameObject or a Component can be cloned here; any other Object, such as a
            // ScriptableObject, throws in this stub, while Unity's Instantiate copies it too.
            if (sourceObject == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            var map = new Dictionary<Object, Object>();
            var copy = sourceObject.CloneHierarchy(map);
            copy.name = sourceObject.name + "(Clone)";
            foreach (var pair in map.ToList())
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    SerializationRules.CopySerializedFields(pair.Key, pair.Value, map);
                }
            }
            if (parent != null)
            {
                copy.transform.SetParent(parent, worldSpace);
            }
            if (pose != null)
            {
                copy.transform.SetPositionAndRotation(pose.Item1, pose.Item2);
            }
            PlayerLoop.Awaken(copy);
            return (T)map[original];
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components_ = new List<Component>();
        internal bool activeSelf_ = true;
        internal bool asset_;
        private readonly Transform transform_;

        public GameObject(string name)
        {
            this.name = name;
            // Every object created here gets a RectTransform, whereas Unity gives a new GameObject
            // a plain Transform.
            transform_ = new RectTransform();
            AttachComponent(transform_);
            PlayerLoop.Register(this);
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (var type in components)
            {
                AddComponent(type);
            }
        }

        public Transform transform { get { return transform_; } }

        public GameObject gameObject { get { return this; } }

        /// <summary>
        /// Any string is accepted as a tag in this stub; Unity throws when a tag that is not
        /// defined in the project's tag list is assigned.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public int layer { get; set; }

        public bool activeSelf { get { return activeSelf_; } }

        public bool activeInHierarchy
        {
            get
            {
                return activeSelf_ && (transform_.parent == null || transform_.parent.gameObject.activeInHierarchy);
            }
        }

        /// <summary>Part of a prefab (an asset), not of the running scene.</summary>
        internal bool IsAsset
        {
            get { return transform_.root.gameObject.asset_; }
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public void SetActive(bool value)
        {
            if (activeSelf_ == value)
            {
                return;
            }
            activeSelf_ = value;
            PlayerLoop.Refresh(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            AttachComponent(component);
            PlayerLoop.Awaken(this);
            return component;
        }

        internal void AttachComponent(Component component)
        {
            component.gameObject_ = this;
            components_.Add(component);
        }

        internal void RemoveComponent(Component component)
        {
            if (component is Behaviour behaviour)
            {
                PlayerLoop.Deactivate(behaviour, true);
            }
            components_.Remove(component);
            component.destroyed_ = true;
        }

        internal void DestroyHierarchy()
        {
            if (destroyed_)
            {
                return;
            }
            foreach (Transform child in transform_.Cast<Transform>().ToList())
            {
                child.gameObject.DestroyHierarchy();
            }
            foreach (var component in components_.ToList())
            {
                if (component is Behaviour behaviour)
                {
                    PlayerLoop.Deactivate(behaviour, true);
                }
                component.destroyed_ = true;
            }
            transform_.SetParent(null, false);
            destroyed_ = true;
            PlayerLoop.Unregister(this);
        }

        internal GameObject CloneHierarchy(Dictionary<Object, Object> map)
        {
            var copy = new GameObject(name) { tag = tag, layer = layer, activeSelf_ = activeSelf_ };
            map[this] = copy;
            map[transform_] = copy.transform_;
            copy.transform_.CopyFrom(transform_);
            foreach (var component in components_)
            {
                if (component is Transform)
                {
                    continue;
                }
                var componentCopy = (Component)Activator.CreateInstance(component.GetType(), true);
                copy.AttachComponent(componentCopy);
                map[component] = componentCopy;
            }
            foreach (Transform child in transform_)
            {
                child.gameObject.CloneHierarchy(map).transform_.SetParent(copy.transform_, false);
            }
            return copy;
        }

        public Component GetComponent(Type type)
        {
            return components_.FirstOrDefault(c => type.IsInstanceOfType(c));
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public T[] GetComponents<T>()
        {
            return components_.OfType<T>().ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            CollectInChildren(found, includeInactive);
            return found.ToArray();
        }

        private void CollectInChildren<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return;
            }
            found.AddRange(components_.OfType<T>());
            foreach (Transform child in transform_)
            {
                child.gameObject.CollectInChildren(found, includeInactive);
            }
        }

        /// <summary>The first active scene object of that name.</summary>
        public static GameObject Find(string name)
        {
            return PlayerLoop.SceneObjects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        internal GameObject gameObject_;

        public GameObject gameObject { get { return gameObject_; } }

        public Transform transform { get { return gameObject_.transform; } }

        public override string name
        {
            get { return gameObject_ != null ? gameObject_.name : base.name; }
            set
            {
                if (gameObject_ != null)
                {
                    gameObject_.name = value;
                }
                else
                {
                    base.name = value;
                }
            }
        }

        public bool CompareTag(string tag)
        {
            return gameObject_.CompareTag(tag);
        }

        public T GetComponent<T>()
        {
            return gameObject_.GetComponent<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return gameObject_.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return gameObject_.GetComponentsInChildren<T>(includeInactive);
        }
    }

    public class Behaviour : Component
    {
        private bool enabled_ = true;

        public bool enabled
        {
            get { return enabled_; }
            set
            {
                if (enabled_ == value)
                {
                    return;
                }
                enabled_ = value;
                if (gameObject_ != null)
                {
                    PlayerLoop.Refresh(gameObject_);
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return enabled_ && gameObject_ != null && gameObject_.activeInHierarchy; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return PlayerLoop.StartCoroutine(this, routine);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            PlayerLoop.StopCoroutines(c => c.Owner == this && c.Routine == routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            PlayerLoop.StopCoroutines(c => c == routine);
        }

        public void StopAllCoroutines()
        {
            PlayerLoop.StopCoroutines(c => c.Owner == this);
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }

        public static ScriptableObject CreateInstance(Type type)
        {
            var instance = (ScriptableObject)Activator.CreateInstance(type, true);
            // The new instance is named after its type here, while Unity leaves the name of a new
            // ScriptableObject empty.
            instance.name = type.Name;
            (instance as ISerializationCallbackReceiver)?.OnAfterDeserialize();
            return instance;
        }
    }

    public interface ISerializationCallbackReceiver
    {
        void OnBeforeSerialize();

        void OnAfterDeserialize();
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        /// <summary>
        /// The header text is dropped in this stub, unlike Unity, which keeps it in the attribute's
        /// header field.
        /// </summary>
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The required type is ignored, so AddComponent never adds it here, whereas Unity's
        /// AddComponent adds any missing required component along with the new one.
        /// </summary>
        public RequireComponent(Type type)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }

        public string menuName { get; set; }
    }

    /// <summary>
    /// Unity's serialization rules, as far as Instantiate and JsonUtility need them: public and
    /// [SerializeField] fields, not [NonSerialized], static, readonly or const.
    /// </summary>
    public static class SerializationRules
    {
        public static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (var t = type; t != null && t != typeof(object) && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsInitOnly || field.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(field.FieldType))
                    {
                        continue;
                    }
                    if (field.IsPublic || field.IsDefined(typeof(SerializeField), false))
                    {
                        yield return field;
                    }
                }
            }
        }

        internal static void CopySerializedFields(object source, object target, Dictionary<Object, Object> map)
        {
            foreach (var field in SerializedFields(source.GetType()))
            {
                field.SetValue(target, CloneValue(field.GetValue(source), map));
            }
        }

        private static object CloneValue(object value, Dictionary<Object, Object> map)
        {
            if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum)
            {
                return value;
            }
            if (value is Object unityObject)
            {
                return map.TryGetValue(unityObject, out var mapped) ? mapped : value;
            }
            if (value is Array array)
            {
                var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; ++i)
                {
                    copy.SetValue(CloneValue(array.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list)
                {
                    copy.Add(CloneValue(item, map));
                }
                return copy;
            }
            if (value.GetType().IsDefined(typeof(SerializableAttribute), false))
            {
                var copy = Activator.CreateInstance(value.GetType(), true);
                CopySerializedFields(value, copy, map);
                return copy;
            }
            return value;
        }
    }
}
