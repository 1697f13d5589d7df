// Stand-in for the Unity engine, not Unity itself: the plain components and services that the
// game's scripts call. Nothing is drawn or heard; each keeps what was asked of it.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
    }

    public class Material : Object
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public AudioClip lastClip;

        public void PlayOneShot(AudioClip clip) => lastClip = clip;
    }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools;

        public void SetBool(string name, bool value) => (bools ??= new Dictionary<string, bool>())[name] = value;
        public bool GetBool(string name) => bools?.GetValueOrDefault(name) ?? false;
    }

    public class HideInInspector : System.Attribute
    {
    }

    public static class Debug
    {
        public static void Log(object message) => System.Console.WriteLine(message);
    }

    public enum CursorLockMode
    {
        None,
        Locked,
        Confined
    }

    public static class Cursor
    {
        public static bool visible = true;
        public static CursorLockMode lockState;
    }

    public static class Application
    {
        public static bool quitRequested;

        public static void Quit() => quitRequested = true;
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public Vector3 destination;
        bool hasDestination;

        public void SetDestination(Vector3 target)
        {
            destination = target;
            hasDestination = true;
        }

        // The loop moves the agent straight toward its destination: there is no navigation mesh.
        internal void Move(float deltaTime)
        {
            if (hasDestination) transform.position = Vector3.MoveTowards(transform.position, destination, speed * deltaTime);
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color;
    }

    public class Button : Behaviour
    {
        public static Button selected { get; internal set; }

        public void Select() => selected = this;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The build index last asked for; -1 until a scene is loaded.
        public static int requestedScene = -1;

        public static void LoadScene(int sceneBuildIndex) => requestedScene = sceneBuildIndex;
    }
}

namespace UnityEngine.Serialization
{
    public class FormerlySerializedAsAttribute : System.Attribute
    {
        public FormerlySerializedAsAttribute(string oldName)
        {
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text;
    }
}

// Stand-in for an outline renderer effect from outside the project: nothing is drawn, and its only
// called member is enabled.
public class Outline : UnityEngine.MonoBehaviour
{
}
