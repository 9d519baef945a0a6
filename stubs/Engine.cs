// Stand-in for Unity, not the engine: the scene, its frames, Destroy and Instantiate, and what a
// scene loader does (setting serialized fields, attaching components, making prefabs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<(Object, float)> destroys = new List<(Object, float)>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        // Empties the scene, so that a new one can be built.
        public static void Reset()
        {
            scene.Clear();
            destroys.Clear();
        }

        // One frame: Awake then Start on what has not started, Update on every enabled component of
        // every active object, then the Destroys that are due.
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            List<Component> starting = new List<Component>();
            foreach (Component component in LiveComponents())
            {
                if (!component.started)
                {
                    component.started = true;
                    starting.Add(component);
                }
            }
            // Awake waits for the next Frame here, while Unity calls it as soon as an active
            // object gets the component. Start also runs for disabled components, which Unity
            // holds back until they are enabled.
            starting.ForEach(component => Call(component, "Awake"));
            starting.ForEach(component => Call(component, "Start"));
            foreach (Component component in LiveComponents())
            {
                if (component && component.started && component.gameObject.Live && (!(component is Behaviour behaviour) || behaviour.enabled))
                {
                    Call(component, "Update");
                }
            }

            List<Object> due = new List<Object>();
            for (int i = 0; i < destroys.Count; i++)
            {
                float left = destroys[i].Item2 - deltaTime;
                destroys[i] = (destroys[i].Item1, left);
                if (left <= 0.0001f)
                {
                    due.Add(destroys[i].Item1);
                }
            }
            destroys.RemoveAll(entry => entry.Item2 <= 0.0001f);
            due.ForEach(Remove);
        }

        // Attaches a component made with its constructor, as the engine does when it loads one.
        public static T Attach<T>(GameObject gameObject, T component) where T : Component
        {
            component.owner = gameObject;
            gameObject.components.Add(component);
            return component;
        }

        // Sets a serialized field by name, private ones included.
        public static void Set(object target, string field, object value)
        {
            Field(target, field).SetValue(target, value);
        }

        // Reads a serialized field by name, as the inspector shows it.
        public static T Get<T>(object target, string field)
        {
            return (T)Field(target, field).GetValue(target);
        }

        // A prefab is a template for Instantiate: it leaves the scene with its children.
        public static GameObject Prefab(GameObject gameObject)
        {
            scene.Remove(gameObject);
            foreach (Transform child in gameObject.transform.children)
            {
                Prefab(child.gameObject);
            }
            return gameObject;
        }

        private static FieldInfo Field(object target, string field)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo info = type.GetField(field, AnyInstance | BindingFlags.DeclaredOnly);
                if (info != null)
                {
                    return info;
                }
            }
            throw new MissingFieldException(target.GetType().Name, field);
        }

        private static List<Component> LiveComponents()
        {
            List<Component> live = new List<Component>();
            foreach (GameObject gameObject in scene.ToArray())
            {
                if (gameObject.Live)
                {
                    live.AddRange(gameObject.components);
                }
            }
            return live;
        }

        private static void Call(Component component, string method)
        {
            Type type = component.GetType();
            if (!methods.TryGetValue((type, method), out MethodInfo info))
            {
                info = type.GetMethod(method, AnyInstance, null, Type.EmptyTypes, null);
                methods[(type, method)] = info;
            }
            info?.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        // A destroyed game object takes its children and components with it.
        private static void Remove(Object obj)
        {
            if (!obj)
            {
                return;
            }
            obj.destroyed = true;
            if (obj is GameObject gameObject)
            {
                scene.Remove(gameObject);
                foreach (Transform child in gameObject.transform.children.ToArray())
                {
                    Remove(child.gameObject);
                }
                gameObject.transform.parent?.children.Remove(gameObject.transform);
                foreach (Component component in gameObject.components)
                {
                    component.destroyed = true;
                    // OnDestroy runs here even on components that never woke; Unity calls it only
                    // on objects that were active before.
                    Call(component, "OnDestroy");
                }
            }
            else if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
                Call(component, "OnDestroy");
            }
        }

        // Copies the hierarchy; lists and arrays get their own copies, and references into the
        // copied hierarchy point to the copies.
        internal static GameObject Clone(GameObject original, Transform parent)
        {
            Dictionary<object, object> copies = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(original, parent, copies);
            foreach (object component in copies.Values)
            {
                if (component is Component && !(component is Transform))
                {
                    Remap(component, copies);
                }
            }
            return copy;
        }

        private static GameObject CopyTree(GameObject original, Transform parent, Dictionary<object, object> copies)
        {
            GameObject copy = new GameObject(original.name);
            copy.tag = original.tag;
            copy.SetActive(original.activeSelf);
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.rotation = original.transform.rotation;
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            foreach (Component component in original.components)
            {
                if (!(component is Transform))
                {
                    Component clone = (Component)component.Copy();
                    clone.started = false;
                    copy.components.Add(clone);
                    copies[component] = clone;
                }
            }
            foreach (Transform child in original.transform.children)
            {
                CopyTree(child.gameObject, copy.transform, copies);
            }
            return copy;
        }

        private static void Remap(object target, Dictionary<object, object> copies)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(AnyInstance | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(target);
                    if (value is IList list && !(value is Array array && array.Rank > 1))
                    {
                        IList items = value is Array single ? (IList)single.Clone() : (IList)Activator.CreateInstance(value.GetType());
                        for (int i = 0; i < list.Count; i++)
                        {
                            object item = list[i] != null && copies.TryGetValue(list[i], out object mapped) ? mapped : list[i];
                            if (items is Array)
                            {
                                items[i] = item;
                            }
                            else
                            {
                                items.Add(item);
                            }
                        }
                        field.SetValue(target, items);
                    }
                    else if (value != null && copies.TryGetValue(value, out object copy))
                    {
                        field.SetValue(target, copy);
                    }
                }
            }
        }
    }
}
