// Stand-in for what a Unity scene file holds beside the objects that a scene builder creates:
// every null serialized reference is filled, as the scene's author wired it in the editor.
// Own code, written from the project's callers.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Fills each null [SerializeField] field of a Component, GameObject or ScriptableObject type:
    /// with the built scene object of that type (by the field's name, or the only one), else with
    /// a new object named after the field, a child of the field's owner; and does the same inside
    /// what it creates. One ScriptableObject asset a type. A UI control gets a child Text. Null
    /// strings, arrays, lists and [Serializable] classes become empty ones, as Unity loads them.
    /// </summary>
    public static class SceneFiller
    {
        private static readonly Dictionary<Type, ScriptableObject> assets_ = new Dictionary<Type, ScriptableObject>();
        private static readonly Dictionary<string, Type[]> parts_ = new Dictionary<string, Type[]>();
        private static List<GameObject> built_;
        private static List<GameObject> named_;

        /// <summary>
        /// The components that the scene's objects for fields of that name (or of the component
        /// type of that name) carry beside the field's own type, as their callers take them; for
        /// the scene being built.
        /// </summary>
        public static void Give(string fieldName, params Type[] components)
        {
            parts_[fieldName] = components;
        }

        internal static void Clear()
        {
            parts_.Clear();
        }

        internal static void Fill()
        {
            assets_.Clear();
            var all = PlayerLoop.AllObjects.ToList();
            built_ = all.Where(o => !o.IsAsset).ToList();
            named_ = new List<GameObject>(built_);
            foreach (var gameObject in all)
            {
                foreach (var component in gameObject.components_.ToList())
                {
                    FillFields(component, gameObject);
                }
            }
        }

        private static void FillFields(object owner, GameObject home)
        {
            foreach (var field in SerializationRules.SerializedFields(owner.GetType()))
            {
                var type = field.FieldType;
                var current = field.GetValue(owner);
                if (current is Object unityObject ? unityObject != null : current != null)
                {
                    continue;
                }
                if (type == typeof(string))
                {
                    field.SetValue(owner, string.Empty);
                }
                else if (type.IsArray)
                {
                    field.SetValue(owner, Array.CreateInstance(type.GetElementType(), 0));
                }
                else if ((type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) || (typeof(UnityEventBase).IsAssignableFrom(type) && !type.IsAbstract))
                {
                    field.SetValue(owner, Activator.CreateInstance(type));
                }
                else if (type.IsClass && !type.IsAbstract && type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(type))
                {
                    var value = Activator.CreateInstance(type, true);
                    FillFields(value, home);
                    field.SetValue(owner, value);
                }
                else if (type == typeof(GameObject))
                {
                    field.SetValue(owner, Named(field.Name, home) ?? NewObject(field.Name, home, true));
                }
                else if (typeof(Component).IsAssignableFrom(type))
                {
                    field.SetValue(owner, Existing(type, field.Name, home) ?? NewComponent(type, field.Name, home));
                }
                else if (typeof(ScriptableObject).IsAssignableFrom(type) && !type.IsAbstract)
                {
                    if (!assets_.TryGetValue(type, out var asset))
                    {
                        asset = ScriptableObject.CreateInstance(type);
                        assets_[type] = asset;
                        FillFields(asset, null);
                    }
                    field.SetValue(owner, asset);
                }
            }
        }

        private static GameObject Named(string name, GameObject home)
        {
            if (home != null && home.IsAsset)
            {
                return null;
            }
            return named_.FirstOrDefault(o => string.Equals(o.name, name, StringComparison.OrdinalIgnoreCase));
        }

        private static Component Existing(Type type, string name, GameObject home)
        {
            var byName = Named(name, home)?.GetComponent(type);
            if (byName != null || (home != null && home.IsAsset))
            {
                return byName;
            }
            if (type.Assembly == typeof(SceneFiller).Assembly)
            {
                return null;
            }
            var candidates = built_.Select(o => o.GetComponent(type)).Where(c => c != null).ToList();
            return candidates.Count == 1 ? candidates[0] : null;
        }

        private static GameObject NewObject(string name, GameObject home, bool withParts)
        {
            var gameObject = new GameObject(name);
            if (home != null)
            {
                gameObject.transform.SetParent(home.transform, false);
            }
            if (!gameObject.IsAsset)
            {
                named_.Add(gameObject);
            }
            if (withParts && parts_.TryGetValue(name, out var parts))
            {
                foreach (var part in parts)
                {
                    AddPart(gameObject, part, name);
                }
            }
            return gameObject;
        }

        private static Component AddPart(GameObject gameObject, Type type, string name)
        {
            var component = gameObject.AddComponent(type);
            if (component is Selectable)
            {
                var label = new GameObject(name).AddComponent<Text>();
                label.transform.SetParent(gameObject.transform, false);
            }
            FillFields(component, gameObject);
            return component;
        }

        private static Component NewComponent(Type type, string name, GameObject home)
        {
            var concrete = type.IsAbstract ? Concrete(type) : type;
            if (concrete == null)
            {
                return null;
            }
            var gameObject = NewObject(name, home, false);
            var component = type == typeof(Transform) || type == typeof(RectTransform) ? gameObject.transform : AddPart(gameObject, concrete, name);
            foreach (var key in new[] { name, concrete.Name })
            {
                if (parts_.TryGetValue(key, out var parts))
                {
                    foreach (var part in parts)
                    {
                        AddPart(gameObject, part, name);
                    }
                }
            }
            return component;
        }

        private static Type Concrete(Type type)
        {
            if (type == typeof(Renderer))
            {
                return typeof(MeshRenderer);
            }
            return AppDomain.CurrentDomain.GetAssemblies()
                .SelectMany(a => a.GetTypes())
                .Where(t => type.IsAssignableFrom(t) && !t.IsAbstract)
                .OrderBy(t => t.Name)
                .FirstOrDefault();
        }
    }
}
