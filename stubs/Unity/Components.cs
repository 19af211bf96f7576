// Stand-in for Unity (UnityEngine): cameras, lights, renderers, audio, animation, UI and navigation.
// There is no output device: each keeps its state and records what it plays, so it can be read.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour { }

    public class AudioListener : Behaviour { }

    public enum LightShadows { None, Soft }

    public class Light : Behaviour
    {
        public LightShadows shadows = LightShadows.Soft;
    }

    public static class RenderSettings
    {
        public static Color ambientLight = Color.grey;
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Material() { }
        public Material(Material source) { color = source.color; name = source.name; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
        Material instance;

        /// <summary>This renderer's own copy of the shared material, made on first use.</summary>
        public Material material
        {
            get => instance ??= sharedMaterial != null ? new Material(sharedMaterial) : new Material();
            set => instance = value;
        }
    }

    public class MeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer { }
    public class LineRenderer : Renderer { }

    public class GUISkin : Object { }

    public class AudioClip : Object
    {
        public float length { get; }

        public AudioClip(string name, float length = 0f) { this.name = name; this.length = length; }
    }

    /// <summary>Plays nothing; keeps what it was asked to play.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        public readonly List<AudioClip> played = new List<AudioClip>();

        bool CanPlay()
        {
            if (isActiveAndEnabled) return true;
            Debug.LogWarning("Can not play a disabled audio source");
            return false;
        }

        public void Play()
        {
            if (!CanPlay()) return;
            isPlaying = true;
            played.Add(clip);
        }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            if (CanPlay()) played.Add(clip);
        }

        /// <summary>Plays the clip from a new object at the position, destroyed when the clip ends.</summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            var go = new GameObject("One shot audio");
            go.transform.position = position;
            var source = go.AddComponent<AudioSource>();
            source.clip = clip;
            source.Play();
            Destroy(go, clip.length);
        }
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) => state == name;
    }

    /// <summary>Keeps its parameters and the state last played or cross-faded to.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public string currentState = "";
        public bool applyRootMotion = true;

        public void Play(string stateName) => currentState = stateName;
        public void CrossFade(string stateName, float normalizedTransitionDuration) => currentState = stateName;
        public void Stop() => currentState = "";
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { state = currentState };

        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && v is bool b && b;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public float GetFloat(string name) => parameters.TryGetValue(name, out object v) && v is float f ? f : 0f;

        /// <summary>A trigger reads back through GetBool, as in Unity.</summary>
        public void SetTrigger(string name) => parameters[name] = true;
    }

    /// <summary>The legacy clip player; a clip plays until stopped.</summary>
    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }
        public string clipPlaying;

        public bool Play() => Play("default");

        public bool Play(string animation)
        {
            clipPlaying = animation;
            return isPlaying = true;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour { }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.AI
{
    /// <summary>Walks its object straight to the destination at its speed each frame; no mesh.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        public Vector3 destination { get; private set; }
        bool hasPath;

        public float remainingDistance => hasPath ? Vector3.Distance(transform.position, destination) : 0f;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return hasPath = true;
        }

        internal void Move(float deltaTime)
        {
            if (!enabled || !hasPath || remainingDistance <= stoppingDistance) return;
            float step = System.Math.Min(speed * deltaTime, remainingDistance);
            transform.position += (destination - transform.position).normalized * step;
        }
    }

    public class NavMeshObstacle : Behaviour { }
}
