// Stand-in for the Unity engine, which no registry serves: the objects and components that the
// scripts in src/ use, with only the members that they and the host in example/ call.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // A missing object tests false, as in `if (Slot_1_GO && ...)`.
        public static implicit operator bool(Object obj) => obj is not null;

        // The first script of that type on an active object of the loaded scene, or null.
        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject obj in SceneManager.objects)
                if (obj.activeSelf)
                    foreach (Component component in obj.components)
                        if (type.IsInstanceOfType(component))
                            return component;
            return null;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        public GameObject gameObject => this;

        // A new object stands in the loaded scene, as in Unity.
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            SceneManager.objects.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in components)
                if (component is T found)
                    return found;
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        public static void print(object message) => Console.WriteLine(message);
    }

    public class Transform : Component
    {
        public Vector3 localScale = new Vector3(1, 1, 1);
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Collider2D : Component { }

    public class Collision2D
    {
        // The other object in the contact.
        public GameObject gameObject { get; }

        public Collision2D(GameObject other) => gameObject = other;
    }

    public class Animator : Component
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }
}
