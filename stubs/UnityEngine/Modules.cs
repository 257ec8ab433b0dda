// Stand-in for Unity's SceneManagement, UI (Text, Slider, Image) and AI (NavMeshAgent) modules.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    // A load happens at the end of the frame.
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            Host.requested = sceneBuildIndex;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = Host.ActiveScene };
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public Color color = new Color(1f, 1f, 1f, 1f);
    }

    // The value is held within minValue and maxValue; a change calls onValueChanged, as the
    // scene wires it.
    public class Slider : Component
    {
        public float minValue;
        public float maxValue = 1f;
        public System.Action<float> onValueChanged;
        float m_Value;

        public float value
        {
            get { return m_Value; }
            set
            {
                float clamped = Mathf.Clamp(value, minValue, maxValue);
                if (clamped == m_Value)
                {
                    return;
                }
                m_Value = clamped;
                if (onValueChanged != null)
                {
                    onValueChanged(clamped);
                }
            }
        }
    }
}

namespace UnityEngine.AI
{
    // Walks its object straight toward the destination; there is no path to wait for.
    public class NavMeshAgent : Component
    {
        public float speed = 3.5f;
        Vector3 destination;

        public bool pathPending
        {
            get { return false; }
        }

        public float remainingDistance
        {
            get { return (destination - transform.position).magnitude; }
        }

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        internal void Move()
        {
            float left = remainingDistance;
            float step = speed * Time.deltaTime;
            if (left <= step)
            {
                transform.position = destination;
                return;
            }
            transform.position += (destination - transform.position) * (step / left);
        }
    }
}
