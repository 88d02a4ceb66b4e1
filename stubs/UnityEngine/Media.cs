// A stand-in for the Unity engine: audio (printed, not heard), animator parameters and events, particles, lights and cameras (nothing drawn).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>A clip is a name and a length in seconds.</summary>
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    /// <summary>Each sound started is printed; a clip plays for its length in real time.</summary>
    public class AudioSource : Behaviour
    {
        bool playing;
        double end;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public bool mute { get; set; }
        public bool loop { get; set; }
        public float maxDistance { get; set; } = 500;
        public bool playOnAwake { get; set; } = true;
        public bool isPlaying => playing && (loop || Engine.RealTime < end);

        public void Play()
        {
            if (Sound(clip))
            {
                playing = true;
                end = Engine.RealTime + clip.length;
            }
        }

        public void PlayOneShot(AudioClip clip)
        {
            Sound(clip);
        }

        public void Stop()
        {
            playing = false;
        }

        bool Sound(AudioClip played)
        {
            if (played == null || !enabled || !gameObject.activeInHierarchy)
            {
                return false;
            }
            Engine.Print("sound: " + played.name + " (" + gameObject.name + ")" + (mute ? " muted" : ""));
            return true;
        }
    }

    public class Animator : Behaviour
    {
        internal struct Event
        {
            public string param, function;
            public float interval, elapsed;
        }

        readonly Dictionary<string, bool> values = new Dictionary<string, bool>();
        internal List<Event> events = new List<Event>();

        public void SetBool(string name, bool value)
        {
            values[name] = value;
        }

        /// <summary>A trigger reads as a true bool once set.</summary>
        public void SetTrigger(string name)
        {
            // In Unity, a trigger resets once a transition consumes it. Here, it stays true until
            // SetBool sets it to false.
            values[name] = true;
            Engine.Print("anim: " + name + " (" + gameObject.name + ")");
        }

        public bool GetBool(string name)
        {
            return values.TryGetValue(name, out bool value) && value;
        }

        internal override void Tick()
        {
            for (int i = 0; i < events.Count; i++)
            {
                Event e = events[i];
                e.elapsed = GetBool(e.param) ? e.elapsed + Time.deltaTime : 0;
                if (e.elapsed >= e.interval - 1e-4f)
                {
                    e.elapsed -= e.interval;
                    gameObject.SendMessage(e.function);
                }
                events[i] = e;
            }
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            if (!isPlaying)
            {
                Engine.Print("particles: (" + gameObject.name + ")");
            }
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class Light : Behaviour
    {
        public Color color { get; set; }
    }

    public enum CameraClearFlags
    {
        Skybox = 1,
        Nothing = 4
    }

    public enum RenderingPath
    {
        Forward = 1
    }

    /// <summary>Draws nothing: its settings are plain values.</summary>
    public class Camera : Behaviour
    {
        /// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera");

        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Matrix4x4 projectionMatrix { get; set; }
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5;
        public float fieldOfView { get; set; } = 60;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000;
        public Rect rect { get; set; }
        public float depth { get; set; }
        public RenderingPath renderingPath { get; set; }
        public bool useOcclusionCulling { get; set; } = true;
        public bool allowHDR { get; set; } = true;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            // This stub stores any name and returns true. Unity returns false for a name that is
            // not an exposed parameter of the mixer. GetFloat here gives false for any name never
            // set, where Unity gives the exposed value.
            values[name] = value;
            Engine.Print(FormattableString.Invariant($"mixer: {name} {Math.Round(value, 2)}"));
            return true;
        }

        public bool GetFloat(string name, out float value)
        {
            return values.TryGetValue(name, out value);
        }
    }
}
