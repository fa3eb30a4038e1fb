// Stand-in for Unity's built-in components (not the real engine): UI, audio, animator, events
// and 2D physics. Art and sound are placeholders with names; nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        /// <summary>Nothing is heard.</summary>
        public void Play() { }
    }

    /// <summary>
    /// Records what is played. The host attaches to a trigger or state what its clip does in the
    /// scene, since the clips are art that is not written.
    /// </summary>
    public class Animator : Behaviour
    {
        public readonly List<string> played = new List<string>();
        public readonly Dictionary<string, Action> clips = new Dictionary<string, Action>();

        public void SetTrigger(string name) => Play(name);

        public void Play(string stateName)
        {
            played.Add(stateName);
            if (clips.TryGetValue(stateName, out var clip))
                clip();
        }
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public float distance { get; internal set; }
    }

    public static class Physics2D
    {
        /// <summary>The nearest active box collider the ray meets, else a hit with no collider.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            var nearest = new RaycastHit2D { distance = float.PositiveInfinity };
            foreach (var box in Object.FindObjectsOfType<BoxCollider2D>(false))
            {
                Vector2 center = box.transform.position;
                float near = 0, far = float.PositiveInfinity;
                if (Slab(origin.x, direction.x, center.x, box.size.x / 2, ref near, ref far)
                    && Slab(origin.y, direction.y, center.y, box.size.y / 2, ref near, ref far)
                    && near < nearest.distance)
                    nearest = new RaycastHit2D { collider = box, distance = near };
            }
            return nearest;
        }

        static bool Slab(float origin, float direction, float center, float half, ref float near, ref float far)
        {
            if (direction == 0)
                return Math.Abs(origin - center) <= half;
            float t1 = (center - half - origin) / direction, t2 = (center + half - origin) / direction;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return near <= far;
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> exposed = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            exposed[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) => exposed.TryGetValue(name, out value);
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        event UnityAction listeners;
        public void AddListener(UnityAction call) => listeners += call;
        public void Invoke() => listeners?.Invoke();
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour { }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Slider : MonoBehaviour
    {
        float current;
        public float minValue, maxValue = 1;
        public float value { get => current; set => current = Math.Clamp(value, minValue, maxValue); }
    }

    public class InputField : MonoBehaviour
    {
        public string text = "";
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();

        /// <summary>A tap: onClick fires only when the button is interactable and active.</summary>
        public void Press()
        {
            if (!interactable || !gameObject.activeInHierarchy)
                return;
            try { onClick.Invoke(); }
            catch (Exception e) { Debug.LogException(e); }
        }
    }

    /// <summary>Stands the children in child order, spacing apart.</summary>
    public class HorizontalLayoutGroup : MonoBehaviour
    {
        public float spacing;

        internal void Arrange()
        {
            for (int i = 0; i < transform.childCount; i++)
                transform.GetChild(i).localPosition = new Vector3(i * spacing, 0, 0);
        }
    }
}
