// A stand-in for Unity's animation, audio, particle, rendering and canvas components (UnityEngine); they keep their state so it can be read. Not Unity's code.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        readonly List<(string parameter, float delay, string message)> events = new List<(string, float, string)>();
        string state = "";

        public float speed = 1;

        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && (v is bool b ? b : v is int count && count > 0);
        public void SetBool(string name, bool value) { parameters[name] = value; if (value) Fire(name); }
        public void SetFloat(string name, float value) => parameters[name] = value;
        /// <summary>
        /// A trigger here is a count that grows with each call and is never used up, while Unity
        /// clears a trigger once a transition consumes it.
        /// </summary>
        public void SetTrigger(string name) { parameters[name] = (parameters.TryGetValue(name, out object v) && v is int n ? n : 0) + 1; Fire(name); }
        /// <summary>
        /// Only records the state name; Unity switches the animator to that state.
        /// </summary>
        public void Play(string stateName) => state = stateName;
        public void Rebind() { parameters.Clear(); state = ""; }

        // Not Unity API: the host ties an animation event to a parameter, as a clip's event would follow it.
        public void AddEvent(string parameter, float delay, string message) => events.Add((parameter, delay, message));

        void Fire(string parameter)
        {
            foreach (var e in events.Where(e => e.parameter == parameter))
            {
                Host.Schedule(gameObject, e.delay, () => Host.SendMessage(gameObject, e.message));
            }
        }

        public override string ToString() =>
            $"{base.ToString()} state={state} " + string.Join(" ", parameters.Select(p => p.Value is int n ? $"{p.Key} x{n}" : $"{p.Key}={p.Value}"));
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Stays playing until Stop is called, while Unity's isPlaying turns false once the clip
        /// ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;

        public override string ToString() => $"{base.ToString()} {(isPlaying ? "playing" : "stopped")} {clip?.name}";
    }

    public class ParticleSystem : Component
    {
        internal bool emitting = true;

        public EmissionModule emission => new EmissionModule { system = this };

        public struct EmissionModule
        {
            internal ParticleSystem system;
            public bool enabled { get => system.emitting; set => system.emitting = value; }
        }

        public override string ToString() => "ParticleSystem " + (emitting ? "on" : "off");
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public void SetColor(string name, Color value) => colors[name] = value;

        public override string ToString() => string.Join(" ", colors.Select(c => $"{c.Key}={c.Value}"));
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();

        public override string ToString() => $"Renderer {(enabled ? "on" : "off")} {material}";
    }

    public class Light : Behaviour
    {
    }

    public class LensFlare : Behaviour
    {
    }

    public class Camera : Behaviour
    {
    }

    public class CanvasGroup : Component
    {
        float value = 1;

        public float alpha { get => value; set => this.value = Mathf.Clamp01(value); }
        public bool interactable = true;
        public bool blocksRaycasts = true;

        public override string ToString() => $"CanvasGroup alpha={alpha:0.##}{(interactable ? "" : " not interactable")}";
    }

    public class Sprite : Object
    {
    }
}
