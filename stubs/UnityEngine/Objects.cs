// Stand-in for the engine's (UnityEngine) objects: game objects, their components, transforms and
// behaviours, with only the members that the game's scripts call. Scenes.cs builds them.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // Clones the game object that original belongs to, its components' fields copied; the clone
        // joins the scene and its behaviours get Awake at once.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Component part = (Component)original;
            GameObject copy = new GameObject(part.gameObject.name);
            copy.components.Clear();
            foreach (Component component in part.gameObject.components)
                copy.components.Add(component.CopyTo(copy));
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Send(copy, "Awake");
            return copy.components[part.gameObject.components.IndexOf(part)];
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool active = true;

        internal GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }

        public static GameObject Find(string name)
        {
            return Engine.objects.Find(o => o.active && o.name == name);
        }

        public void SetActive(bool value)
        {
            // Only this object's flag changes: its children stay active and no OnEnable or
            // OnDisable is sent, unlike the engine.
            active = value;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
                if (component is T found)
                    return found;
            return default(T);
        }

        // A RectTransform takes the place of the Transform.
        internal T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            if (component is Transform && components.Count > 0)
                components[0] = component;
            else
                components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        internal GameObject gameObject;

        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal Component CopyTo(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation;
        public Transform parent;

        public Transform Find(string name)
        {
            GameObject child = Engine.objects.Find(o => o.transform.parent == this && o.name == name);
            return child == null ? null : child.transform;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool started;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(routine);
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
