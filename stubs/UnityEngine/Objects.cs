// Plain stand-in for the Unity engine, not Unity's code: objects, components and behaviours, with
// the activation and enable messages that Unity sends them by name.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        public List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        // A component added to an active object wakes at once; on an inactive one, when the object
        // is activated, so that a host can wire its fields first.
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            if (component is Transform)
            {
                // As in Unity, a RectTransform takes the place of the Transform.
                components.Remove(transform);
                transform = component as Transform;
            }
            components.Add(component);
            if (component is MonoBehaviour && activeInHierarchy)
            {
                Engine.Wake(component as MonoBehaviour);
            }
            return component;
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = true;
            MonoBehaviour[] switched = transform.GetComponentsInChildren<MonoBehaviour>();
            switched = Array.FindAll(switched, b => b.gameObject.activeInHierarchy);
            active = value;
            if (was == activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour behaviour in switched)
            {
                if (value)
                {
                    Engine.Wake(behaviour);
                }
                else if (behaviour.enabled)
                {
                    Engine.Send(behaviour, "OnDisable");
                }
            }
            if (!value)
            {
                Engine.routines.RemoveAll(r => !r.owner.gameObject.activeInHierarchy);
            }
        }

        public Component GetComponent(Type type)
        {
            return components.Find(c => type.IsInstanceOfType(c));
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public bool CompareTag(string tag)
        {
            return gameObject.CompareTag(tag);
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        // This object's components first, then each child's, depth first.
        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            foreach (Component component in gameObject.components)
            {
                if (component is T t)
                {
                    found.Add(t);
                }
            }
            foreach (Transform child in transform.children)
            {
                found.AddRange(child.GetComponentsInChildren<T>());
            }
            return found.ToArray();
        }
    }

    public class Behaviour : Component
    {
        bool on = true;

        public bool enabled
        {
            get { return on; }
            set
            {
                if (value != on)
                {
                    on = value;
                    if (gameObject.activeInHierarchy)
                    {
                        Engine.Send(this, value ? "OnEnable" : "OnDisable");
                    }
                }
            }
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator steps;
        internal int frame;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool woken;
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            InvokeRepeating(methodName, time, 0);
        }

        // Invokes go on while the behaviour is disabled or its object inactive, until cancelled.
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.Call { owner = this, method = methodName, due = Time.time + time, repeat = repeatRate });
        }

        public void CancelInvoke(string methodName)
        {
            Engine.invokes.RemoveAll(c => c.owner == this && c.method == methodName);
        }

        // Runs to the first yield now, then one step a frame after Update.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine started = new Coroutine { owner = this, steps = routine, frame = Engine.frame };
            if (routine.MoveNext())
            {
                Engine.routines.Add(started);
            }
            return started;
        }

        public void StopCoroutine(Coroutine routine)
        {
            Engine.routines.Remove(routine);
        }

        public void StopAllCoroutines()
        {
            Engine.routines.RemoveAll(r => r.owner == this);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
