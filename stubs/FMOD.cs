// Stand-in for FMOD Studio's Unity integration: an event by path whose parameters are made on
// getParameter; start, setVolume and setValue keep their values.
using System.Collections.Generic;

namespace FMOD.Studio
{
    public class EventInstance
    {
        public readonly string path;
        public bool started;
        float volume = 1f;
        readonly Dictionary<string, ParameterInstance> parameters = new Dictionary<string, ParameterInstance>();

        public EventInstance(string path)
        {
            this.path = path;
        }

        public void start()
        {
            started = true;
        }

        public void setVolume(float volume)
        {
            this.volume = volume;
        }

        public void getVolume(out float volume)
        {
            volume = this.volume;
        }

        /// <summary>
        /// An unknown name makes a new parameter at 0 here, where FMOD Studio returns an error;
        /// these methods return nothing, unlike FMOD's, which return a RESULT.
        /// </summary>
        public void getParameter(string name, out ParameterInstance instance)
        {
            if (!parameters.TryGetValue(name, out instance))
            {
                instance = new ParameterInstance();
                parameters[name] = instance;
            }
        }
    }

    public class ParameterInstance
    {
        float value;

        public void setValue(float value)
        {
            this.value = value;
        }

        public void getValue(out float value)
        {
            value = this.value;
        }
    }
}

namespace FMODUnity
{
    public class EventRefAttribute : System.Attribute
    {
    }

    public static class RuntimeManager
    {
        public static FMOD.Studio.EventInstance CreateInstance(string path)
        {
            return new FMOD.Studio.EventInstance(path);
        }

        // Positions the sound in the world; nothing else here.
        public static void AttachInstanceToGameObject(FMOD.Studio.EventInstance instance, UnityEngine.Transform transform, UnityEngine.Rigidbody rigidBody)
        {
        }
    }
}
