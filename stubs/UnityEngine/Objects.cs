// Stands in for the Unity engine: a plain replacement written from what the Boyebots scripts call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Only a null check; Unity's also gives false for a destroyed object.
        /// </summary>
        public static implicit operator bool(Object o) => o != null;

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Component
        {
            // Unity clones the whole object with all its components and field values. This stub
            // makes a bare object with one fresh component of the same type, its fields at their
            // defaults, and ignores the rotation.
            var copy = new GameObject(original.name + "(Clone)");
            copy.transform.position = position;
            return (T)copy.AddComponent(original.GetType());
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            SceneManager.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        internal Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public bool CompareTag(string tag) => this.tag == tag;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>()
        {
            var found = GetComponent<T>();
            foreach (var child in transform.children)
            {
                if (found == null) found = child.gameObject.GetComponentInChildren<T>();
            }
            return found;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag) => SceneManager.objects.Where(o => o.CompareTag(tag)).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public bool CompareTag(string tag) => gameObject.CompareTag(tag);

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void Invoke(string methodName, float time) => SceneManager.invokes.Add((Time.time + time, this, methodName));

        // Unity finds Start, Update and the collision messages by name, private ones included.
        internal void Send(string method, params object[] args) =>
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
    }

    public class Transform : Component
    {
        public Vector3 eulerAngles;
        internal readonly List<Transform> children = new List<Transform>();
        Transform parent;
        Vector3 local;

        public Vector3 position
        {
            // Adds only the parent's position; Unity also applies the parent's rotation and scale.
            get => parent == null ? local : parent.position.Plus(local, 1);
            set => local = parent == null ? value : value.Plus(parent.position, -1);
        }

        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform parent)
        {
            var world = position;
            this.parent?.children.Remove(this);
            this.parent = parent;
            parent?.children.Add(this);
            position = world;
        }

        /// <summary>
        /// Returns the direction unchanged, where Unity rotates it by the transform's rotation.
        /// </summary>
        public Vector3 TransformDirection(Vector3 direction) => direction;
    }

    public class Camera : Component
    {
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").FirstOrDefault()?.GetComponent<Camera>();
    }

    public class Animator : Component
    {
        public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetTrigger(string name) => parameters[name] = true;

        public void SetBool(string name, bool value) => parameters[name] = value;

        public void SetInteger(string name, int value) => parameters[name] = value;
    }

    public class ParticleSystem : Component
    {
    }

    public class SpriteRenderer : Component
    {
        public bool enabled = true;
    }
}
