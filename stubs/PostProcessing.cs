// Stand-in for Unity's post-processing package: the profile a camera uses, and the helper that
// destroys its materials.
namespace UnityEngine.PostProcessing
{
    public class PostProcessingProfile : Object
    {
    }

    // Reports the profile it is given, as the screen would show it.
    public class PostProcessingBehaviour : MonoBehaviour
    {
        PostProcessingProfile m_Profile;

        public PostProcessingProfile profile
        {
            get { return m_Profile; }
            set
            {
                m_Profile = value;
                Host.Report("PostProcessingBehaviour " + gameObject.name + ": profile " + value.name);
            }
        }
    }

    public static class GraphicsUtils
    {
        public static void Destroy(Object obj)
        {
            Host.Kill(obj);
        }
    }
}
