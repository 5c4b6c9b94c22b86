// Stand-in for the Unity engine: the components and types that the scripts use beside their own.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A blank placeholder: the stand-in draws nothing.
    /// </summary>
    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
    }

    public class Animator : Behaviour
    {
        Dictionary<string, float> floats;

        public void SetFloat(string name, float value) => (floats ??= new Dictionary<string, float>())[name] = value;
        public float GetFloat(string name) => floats != null && floats.TryGetValue(name, out float value) ? value : 0;
    }

    /// <summary>
    /// A box of the given size centred on its object; all the physics there is.
    /// </summary>
    public class Collider2D : Behaviour
    {
        public Vector3 size = new Vector3(1, 1, 0);
        public bool isTrigger;
    }

    public class Collision2D
    {
        public GameObject gameObject { get; }

        internal Collision2D(GameObject other) => gameObject = other;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// PauseMenu imports this namespace; nothing in it is called.
    /// </summary>
    public class EventSystem : MonoBehaviour
    {
    }
}
