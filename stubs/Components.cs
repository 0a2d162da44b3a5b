// Stand-in for the Unity engine: audio, animation, colliders, the camera, raycasts and the UI
// controls. Own code, written from what the game scripts and the host call; nothing is drawn or
// heard.
using System;
using System.Collections.Generic;
using System.Linq;
using N = System.Numerics;

namespace UnityEngine
{
    public class HideInInspectorAttribute : Attribute
    {
    }

    /// <summary>A named blank placeholder: there is no art.</summary>
    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    /// <summary>Play only marks the source as playing its clip.</summary>
    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }
    }

    /// <summary>Remembers each value and trigger it is given.</summary>
    public class Animator : Behaviour
    {
        internal readonly SortedDictionary<string, int> integers = new SortedDictionary<string, int>();
        internal readonly List<string> triggers = new List<string>();

        public void SetInteger(string name, int value) => integers[name] = value;
        public int GetInteger(string name) => integers.TryGetValue(name, out int v) ? v : 0;
        public void SetTrigger(string name) => triggers.Add(name);
    }

    public class Renderer : Behaviour
    {
    }

    public class Collider : Behaviour
    {
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public class Camera : Behaviour
    {
        public static Camera main => Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>The nearest enabled sphere collider of an active object in front of origin.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            N.Vector3 d = N.Vector3.Normalize(direction);
            float nearest = float.MaxValue;
            foreach (GameObject g in Engine.objects.Where(g => g.activeInHierarchy))
            {
                foreach (SphereCollider s in g.components.OfType<SphereCollider>().Where(s => s.enabled))
                {
                    N.Vector3 toCentre = (N.Vector3)s.transform.position - (N.Vector3)origin;
                    float along = N.Vector3.Dot(toCentre, d);
                    float off = toCentre.LengthSquared() - along * along;
                    float distance = along - MathF.Sqrt(Math.Max(0f, s.radius * s.radius - off));
                    if (off <= s.radius * s.radius && distance >= 0 && distance < nearest)
                    {
                        nearest = distance;
                        hitInfo.collider = s;
                    }
                }
            }
            return hitInfo.collider != null;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite overrideSprite;
        public Color color = Color.white;
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class Slider : Behaviour
    {
        public float value;
    }
}
