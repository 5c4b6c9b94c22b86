// Stand-in for the Unity engine: its objects, components and their lifetime.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        internal virtual bool Alive => !destroyed;

        /// <summary>
        /// A destroyed object equals null, as the scripts' checks expect.
        /// </summary>
        public static implicit operator bool(Object o) => (object)o != null && o.Alive;
        public static bool operator ==(Object a, Object b) => !a || !b ? !a && !b : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Copies the original's object with all its components and field values, fields that point at
        /// the original's own object or components pointing at the copy's; the copy joins the scene awake.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(object)original).gameObject;
            var copy = new GameObject(source.name + "(Clone)") { tag = source.tag, activeSelf = source.activeSelf };
            var map = new Dictionary<Object, Object> { [source] = copy, [source.transform] = copy.transform };
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                var made = (Component)Activator.CreateInstance(c.GetType(), true);
                made.gameObject = copy;
                copy.components.Add(made);
                map[c] = made;
            }
            foreach (Component c in source.components)
            {
                for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
                {
                    // Every instance field, private or public, is copied here. Unity copies only
                    // serialized fields and leaves the rest at their defaults.
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = f.GetValue(c);
                        f.SetValue(map[c], value is Object o && map.TryGetValue(o, out Object own) ? own : value);
                    }
                }
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Add(copy);
            return (T)map[original];
        }

        /// <summary>
        /// Takes effect at the end of the current step.
        /// </summary>
        public static void Destroy(Object obj)
        {
            // Only a GameObject is destroyed; a component passed here is ignored. Unity instead
            // removes just that component.
            if (obj is GameObject go && go.Alive) Engine.Dying.Add(go);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Engine.Objects)
            {
                if (!go.activeSelf || !go.Alive) continue;
                T found = go.GetComponent<T>();
                if ((object)found != null) return found;
            }
            return null;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value) Engine.Wake(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // No Awake is called here, whereas Unity wakes a script added to an active object at
            // once.
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T found) return found;
            }
            return default;
        }

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        internal override bool Alive => gameObject.Alive;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>
        /// The stand-in has no child objects, so only the object itself is searched.
        /// </summary>
        public T GetComponentInChildren<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        public Vector3 eulerAngles => rotation.eulerAngles;

        public Vector3 up => new Vector3(-Sin(), Cos(), 0);

        /// <summary>
        /// Moves along the object's own axes.
        /// </summary>
        public void Translate(float x, float y, float z)
        {
            position = new Vector3(position.x + x * Cos() - y * Sin(), position.y + x * Sin() + y * Cos(), position.z + z);
        }

        // Rounded so that right-angle headings give exact axes.
        float Sin() => (float)Math.Round(Math.Sin(rotation.eulerAngles.z * Math.PI / 180), 6);
        float Cos() => (float)Math.Round(Math.Cos(rotation.eulerAngles.z * Math.PI / 180), 6);
    }
}
