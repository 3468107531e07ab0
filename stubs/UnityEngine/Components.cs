// Stand-in for the Unity engine: the built-in components and assets that the scripts touch. There
// is no rendering, physics or sound: a camera maps screen to world points, a collider is only
// enabled or not, and a renderer, material, particle system, animation or audio source holds what
// it is given. Art and sound are blank (a blank clip lasts no time, so only a looping one plays).
using System;

namespace UnityEngine
{
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;

        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    public class Material : Object
    {
        public Vector2 mainTextureOffset;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        [SerializeField] private Material m_material;

        /// <summary>As in Unity, the renderer's own copy of its material.</summary>
        public Material material
        {
            get
            {
                if (m_material == null)
                    m_material = new Material { name = gameObject.name };
                return m_material;
            }
            set { m_material = value; }
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public float aspect;
        public Rect pixelRect;

        /// <summary>Orthographic: the screen's height spans twice orthographicSize world units.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unit = orthographicSize / (Screen.height / 2f);
            Vector3 at = transform.position;
            return new Vector3(at.x + (position.x - Screen.width / 2f) * unit, at.y + (position.y - Screen.height / 2f) * unit, at.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float unit = orthographicSize / (Screen.height / 2f);
            Vector3 at = transform.position;
            return new Vector3((position.x - at.x) / unit + Screen.width / 2f, (position.y - at.y) / unit + Screen.height / 2f, position.z - at.z);
        }
    }

    public sealed class AudioClip : Object
    {
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        private bool m_playing;

        public bool isPlaying
        {
            get { return m_playing && loop && clip != null; }
        }

        public void Play()
        {
            m_playing = true;
        }

        public void Stop()
        {
            m_playing = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
        }
    }

    public sealed class ParticleSystem : Component
    {
        public float duration = 5f;

        public bool isPlaying { get; private set; }

        public void Play(bool withChildren = true)
        {
            isPlaying = true;
        }

        public void Stop(bool withChildren = true)
        {
            isPlaying = false;
        }
    }

    public sealed class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }

        public bool Play()
        {
            isPlaying = true;
            return true;
        }

        public bool Play(string animation)
        {
            return Play();
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void PlayQueued(string animation)
        {
            isPlaying = true;
        }
    }

    public static class GUI
    {
        /// <summary>Nothing is drawn, so no button is ever pressed.</summary>
        public static bool Button(Rect position, string text)
        {
            return false;
        }
    }

    /// <summary>The phone's Java side. Calls only print a line, but a purchase answers unpaid.</summary>
    public class AndroidJavaObject : IDisposable
    {
        /// <summary>Where the billing side sends its answer: the object's name and the method.</summary>
        public static string payReceiver = "UI Root";
        public static string payCallback = "resultMessgae";

        /// <summary>Only a test's own call sets this; then a purchase answers paid.</summary>
        public static bool answerPaid;

        private readonly string m_className;

        public AndroidJavaObject(string className)
        {
            m_className = className;
        }

        public void Call(string methodName, params object[] args)
        {
            Console.WriteLine("Java " + m_className + "." + methodName + "(" + string.Join(", ", args) + ")");
            if (methodName.IndexOf("urchase", StringComparison.Ordinal) < 0)
                return;
            GameObject receiver = GameObject.Find(payReceiver);
            if (receiver)
                receiver.SendMessage(payCallback, (answerPaid ? "success;" : "cancel;") + methodName + ";" + args[0], SendMessageOptions.RequireReceiver);
        }

        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject
        {
            return (T)Activator.CreateInstance(typeof(T), m_className + "." + fieldName);
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
