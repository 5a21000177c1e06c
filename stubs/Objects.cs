// Stands in for the Unity engine: its objects, their hierarchy, 2D bodies and colliders, and the keys.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
            GameObject copy = clone(original, null);
            copy.name += "(Clone)";
            copy.SetActive(true);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        static GameObject clone(GameObject original, Transform parent) {
            GameObject copy = new GameObject(original.name);
            copy.layer = original.layer;
            copy.activeSelf = original.activeSelf;
            copy.transform.SetParent(parent);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            foreach (Component component in original.components.Skip(1)) {
                Component added = copy.add((Component)Activator.CreateInstance(component.GetType()));
                foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                    field.SetValue(added, field.GetValue(component));
            }
            foreach (Transform child in original.transform.children)
                clone(child.gameObject, copy.transform);
            return copy;
        }

        public static void Destroy(Object obj) {
            Engine.destroyed.Add((GameObject)obj);
        }

        public static void DontDestroyOnLoad(Object target) {
        }
    }

    public class GameObject : Object {
        public string name;
        public int layer;
        internal bool activeSelf = true;
        internal List<Component> components = new List<Component>();

        public GameObject(string name) {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform {
            get { return (Transform)components[0]; }
        }

        internal bool activeInHierarchy {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public T AddComponent<T>() where T : Component, new() {
            return (T)add(new T());
        }

        public T GetComponent<T>() {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SetActive(bool value) {
            activeSelf = value;
        }

        internal Component add(Component component) {
            component.owner = this;
            components.Add(component);
            return component;
        }
    }

    public class Component : Object {
        internal GameObject owner;
        internal bool awoken;

        public GameObject gameObject {
            get { return owner; }
        }

        public Transform transform {
            get { return owner.transform; }
        }

        public T GetComponent<T>() {
            return owner.GetComponent<T>();
        }
    }

    public class Behaviour : Component {
        public bool enabled = true;
        internal bool started;
    }

    public class MonoBehaviour : Behaviour {
    }

    public class Transform : Component {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Transform parent {
            get { return parentTransform; }
        }

        public Vector3 position {
            get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
            set { localPosition = parent == null ? value : parent.rotation.inverse * (value - parent.position); }
        }

        public Quaternion rotation {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : parent.rotation.inverse * value; }
        }

        public void SetParent(Transform newParent) {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            parent?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            position = worldPosition;
            rotation = worldRotation;
        }

        public Transform FindChild(string path) {
            Transform found = this;
            foreach (string name in path.Split('/'))
                found = found?.children.Find(child => child.gameObject.name == name);
            return found;
        }

        public void Rotate(float xAngle, float yAngle, float zAngle) {
            localRotation = localRotation * Quaternion.AngleAxis(zAngle, Vector3.forward);
        }
    }

    public class Rigidbody2D : Component {
        public Vector2 velocity;
        public float angularVelocity;
        internal List<Collider2D> touching = new List<Collider2D>();

        public float rotation {
            get { return transform.rotation.eulerAngles.z; }
            set { transform.rotation = Quaternion.AngleAxis(value, Vector3.forward); }
        }

        public void AddTorque(float torque) {
            angularVelocity += torque * Engine.step * Mathf.Rad2Deg;
        }
    }

    public class Collider2D : Component {
        public bool isTrigger;
    }

    public class PolygonCollider2D : Collider2D {
        public Vector2[] points;

        public bool OverlapPoint(Vector2 point) {
            Vector3 p = transform.rotation.inverse * ((Vector3)point - transform.position);
            bool inside = false;
            for (int i = 0, j = points.Length - 1; i < points.Length; j = i++) {
                Vector2 a = points[i], b = points[j];
                if ((a.y > p.y) != (b.y > p.y) && p.x < (b.x - a.x) * (p.y - a.y) / (b.y - a.y) + a.x)
                    inside = !inside;
            }
            return inside;
        }
    }

    public static class Input {
        public static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static HashSet<string> keysDown = new HashSet<string>();

        public static float GetAxis(string axisName) {
            return axes.GetValueOrDefault(axisName);
        }

        public static bool GetKeyDown(string name) {
            return keysDown.Contains(name);
        }
    }
}
