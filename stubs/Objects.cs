// A stand-in for the Unity engine: objects, components and behaviours.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        // Unity objects test as true where they are not null.
        public static implicit operator bool(Object o)
        {
            return o is not null;
        }

        public static Object Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // Only this object's own components are copied, and shallowly, so reference fields
            // still point where the original's did. Unity also copies the children and repoints
            // references inside the copied hierarchy.
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.components.Clear();
            foreach (var component in original.components)
            {
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour behaviour)
                {
                    behaviour.started = false;
                }
                copy.components.Add(clone);
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.transform.parent = null;
            copy.SetActive(original.activeSelf);
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;
        public Transform transform => GetComponent<Transform>();

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public static GameObject FindWithTag(string tag)
        {
            return FindGameObjectsWithTag(tag).FirstOrDefault();
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that is not defined gives an empty array here, unlike Unity, which throws.
            return Engine.objects.Where(o => o.activeSelf && o.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public Camera camera => GetComponent<Camera>();
        public Rigidbody rigidbody => GetComponent<Rigidbody>();

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        // Runs the named method up to its first yield; Engine.Frame resumes it when it is due.
        public void StartCoroutine(string methodName)
        {
            Engine.Resume(this, (System.Collections.IEnumerator)Engine.Call(this, methodName));
        }
    }

    // World values only: a parent does not move its children.
    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Transform parent;

        public Vector3 forward => rotation * new Vector3(0, 0, 1);

        public Vector3 TransformDirection(Vector3 direction)
        {
            return rotation * direction;
        }

        public void Rotate(Vector3 eulers)
        {
            rotation = rotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class HeaderAttribute : System.Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }
}
