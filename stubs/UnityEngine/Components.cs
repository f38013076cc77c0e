// Stand-in for Unity's components, events, UI and scene loading (not rebuilt here): they hold
// their values; sounds and scene loads go through Engine.cs.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Component
    {
        public List<string> triggers = new List<string>();
        public Dictionary<string, bool> bools = new Dictionary<string, bool>();

        /// <summary>
        /// A trigger stays in the list for good; in Unity the Animator clears a trigger once a
        /// transition uses it.
        /// </summary>
        public void SetTrigger(string name) => triggers.Add(name);

        public void SetBool(string name, bool value) => bools[name] = value;
    }

    public class Rigidbody2D : Component
    {
        public bool isKinematic;
        public bool simulated = true;
        public Vector2 velocity;
    }

    public class Collider2D : Component
    {
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 offset, size;
    }

    public class Collision2D
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;
    }

    public class Material : Object
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class SpriteRenderer : Component
    {
        public Material material = new Material();
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop, mute;

        /// <summary>
        /// This stays true until Stop; in Unity it turns false when a clip that does not loop ends,
        /// and loop is ignored here.
        /// </summary>
        public bool isPlaying { get; private set; }

        public void Play() => PlayOneShot(clip, volume);

        public void Stop() => isPlaying = false;

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            isPlaying = true;
            if (!mute)
            {
                Engine.Print("sound " + clip.name);
            }
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        UnityAction listeners;

        public void AddListener(UnityAction call) => listeners += call;

        public void Invoke() => listeners?.Invoke();
    }

    public class UnityEvent<T0>
    {
        UnityAction<T0> listeners;

        public void AddListener(UnityAction<T0> call) => listeners += call;

        public void Invoke(T0 arg0) => listeners?.Invoke(arg0);
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class InputField : Component
    {
        public string text = "";
    }

    public class Button : Component
    {
        public bool interactable = true;
    }

    public class Image : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Slider : Component
    {
        public float value;
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// The load happens at the end of the frame, or after the host's command.
    /// </summary>
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.pendingScene = sceneBuildIndex;

        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
    }
}
