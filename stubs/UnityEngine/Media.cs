// Stand-in for Unity's AudioSource, Animator, ParticleSystem, Shader, Material and renderers:
// they record what the scripts set and report it to the host.
using System.Collections.Generic;

namespace UnityEngine
{
    // Play starts the clip again each time it is called, so each call is heard.
    public class AudioSource : Component
    {
        bool playing;

        public bool isPlaying
        {
            get { return playing; }
        }

        public void Play()
        {
            playing = true;
            Host.Report("AudioSource " + gameObject.name + " plays");
        }

        public void Stop()
        {
            Host.SetPlaying(this, ref playing, false);
        }
    }

    public class ParticleSystem : Component
    {
        bool playing;
        public float startSpeed;
        public Color startColor;

        public bool isPlaying
        {
            get { return playing; }
        }

        public void Play()
        {
            Host.SetPlaying(this, ref playing, true);
        }

        public void Stop()
        {
            Host.SetPlaying(this, ref playing, false);
        }
    }

    public class Animator : Component
    {
        public readonly List<string> triggers = new List<string>();
        public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetTrigger(string name)
        {
            triggers.Add(name);
            Host.Report("Animator " + gameObject.name + ": trigger " + name);
        }

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
            Host.Report("Animator " + gameObject.name + ": " + name + " = " + value);
        }
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();

        // Finds only shaders the host has made available.
        public static Shader Find(string name)
        {
            Shader shader;
            Host.shaders.TryGetValue(name, out shader);
            return shader;
        }

        /// <summary>
        /// IDs here count up from 1 in the order names are first asked for. Unity's IDs are also
        /// stable per name, but their values follow no such order.
        /// </summary>
        public static int PropertyToID(string name)
        {
            int id;
            if (!ids.TryGetValue(name, out id))
            {
                id = ids.Count + 1;
                ids[name] = id;
            }
            return id;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<int, float> floats = new Dictionary<int, float>();

        /// <summary>
        /// The shader is ignored in this stub, whereas Unity's Material is built from it.
        /// </summary>
        public Material(Shader shader)
        {
        }

        public void SetFloat(int nameID, float value)
        {
            floats[nameID] = value;
        }

        public float GetFloat(string name)
        {
            float value;
            floats.TryGetValue(Shader.PropertyToID(name), out value);
            return value;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class MeshRenderer : Renderer
    {
    }
}
