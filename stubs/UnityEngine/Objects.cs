// Stand-in for the Unity engine: objects, components, transforms and the script attributes,
// with just the members that src/ calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public class Object {
        internal bool destroyed;
        public virtual string name { get; set; }

        // A destroyed object, or a component of one, tests false.
        public static implicit operator bool(Object o) => o != null && !o.destroyed && !(o is Component c && c.gameObject.destroyed);

        /// <summary>
        /// Only a GameObject can be copied here, and a component throws InvalidCastException; Unity
        /// also copies a component together with its object.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object =>
            (T)(Object)((GameObject)(Object)original).Copy();

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
            var copy = Instantiate(original);
            var transform = ((GameObject)(Object)copy).transform;
            transform.position = position;
            transform.rotation = rotation;
            return copy;
        }

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj) {
            // Anything but a GameObject is ignored here; Unity also removes a single component
            // this way.
            if (obj is GameObject gameObject) Engine.destroying.Add(gameObject);
        }

        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

        public static Object[] FindObjectsOfType(Type type) =>
            Engine.Live().SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
    }

    public class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public string tag = "Untagged";
        public bool active = true;
        public readonly Transform transform;

        // Active and not destroyed.
        internal bool live => active && !destroyed;

        // A new object is in the loaded scene, as in Unity; the host takes prefabs out with Engine.Prefab.
        public GameObject(string name) {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public void SetActive(bool value) => active = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type) {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true)) {
                if (!components.Any(required.type.IsInstanceOfType)) AddComponent(required.type);
            }
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public static GameObject Find(string name) => Engine.Live().FirstOrDefault(g => g.name == name);

        public static GameObject FindWithTag(string tag) => Engine.Live().FirstOrDefault(g => g.tag == tag);

        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);

        internal GameObject Copy() {
            var copy = new GameObject(name + "(Clone)") { tag = tag, active = active };
            copy.transform.position = transform.position;
            copy.transform.rotation = transform.rotation;
            copy.transform.localScale = transform.localScale;
            foreach (var component in components) {
                var clone = component.Clone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            return copy;
        }
    }

    public class Component : Object {
        public GameObject gameObject;
        internal bool started;

        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component Clone() {
            var clone = (Component)MemberwiseClone();
            clone.started = false;
            return clone;
        }
    }

    public class MonoBehaviour : Component {
    }

    // World-space only: a parent is kept for root and moves nothing.
    public class Transform : Component {
        public Vector3 position;
        public Quaternion rotation = Quaternion.Euler(0, 0, 0);
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Transform parent;

        public Transform root => parent == null ? this : parent.root;
        public Vector3 eulerAngles => rotation.eulerAngles;
        public Vector3 forward => rotation * new Vector3(0, 0, 1);
        public Vector3 up => rotation * new Vector3(0, 1, 0);

        // Turns about the object's own axis.
        public void Rotate(Vector3 axis, float angle) => rotation = rotation * Quaternion.AngleAxis(angle, axis);
    }

    public class RectTransform : Transform {
    }

    public class SerializeField : Attribute {
    }

    public class HideInInspector : Attribute {
    }

    public class Tooltip : Attribute {
        public Tooltip(string tooltip) {
        }
    }

    public class RequireComponent : Attribute {
        public readonly Type type;

        public RequireComponent(Type type) {
            this.type = type;
        }
    }
}
