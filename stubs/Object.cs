// Stand-in for Unity, not the engine: objects, game objects, components and transforms.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class Object
    {
        public string name;
        internal bool destroyed;

        // False for null and for a destroyed object.
        public static implicit operator bool(Object obj)
        {
            return !ReferenceEquals(obj, null) && !obj.destroyed;
        }

        // Takes effect at the end of the frame, or t seconds later.
        public static void Destroy(Object obj, float t = 0.0f)
        {
            Engine.destroys.Add((obj, t));
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Engine.Clone(original, null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            return Engine.Clone(original, parent);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            T[] found = FindObjectsOfType<T>();
            return found.Length > 0 ? found[0] : null;
        }

        // In the order the objects joined the scene.
        public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject gameObject in Engine.scene)
            {
                if (includeInactive || gameObject.Live)
                {
                    foreach (Component component in gameObject.components)
                    {
                        if (component is T match)
                        {
                            found.Add(match);
                        }
                    }
                }
            }
            return found.ToArray();
        }

        internal Object Copy()
        {
            return (Object)MemberwiseClone();
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        internal readonly List<Component> components = new List<Component>();

        // Joins the scene.
        public GameObject(string name)
        {
            this.name = name;
            transform = Engine.Attach(this, new Transform());
            Engine.scene.Add(this);
        }

        internal bool Live
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.Live); }
        }

        public void SetActive(bool value)
        {
            // Only the flag changes here: no OnEnable or OnDisable runs, unlike Unity, and a first
            // activation's Awake waits for the next Engine.Frame.
            activeSelf = value;
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T match)
                {
                    return match;
                }
            }
            return default;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Awake does not run until the next Engine.Frame; Unity calls it inside AddComponent
            // when the object is active.
            return Engine.Attach(this, new T());
        }

        // Active objects only.
        public static GameObject FindGameObjectWithTag(string tag)
        {
            // An undefined tag gives null in this stub, where Unity throws, since no list of
            // defined tags exists here.
            foreach (GameObject gameObject in Engine.scene)
            {
                if (gameObject.Live && gameObject.CompareTag(tag))
                {
                    return gameObject;
                }
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject owner;
        internal bool started;

        public GameObject gameObject
        {
            get { return owner; }
        }

        public Transform transform
        {
            get { return owner.transform; }
        }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
    }

    // Positions add up along the parents; rotation and scale are kept but not applied to children.
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1.0f, 1.0f, 1.0f);
        public Quaternion rotation = Quaternion.identity;
        private Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        // Setting it keeps the world position.
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                parentTransform?.children.Add(this);
                position = world;
            }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }
}
