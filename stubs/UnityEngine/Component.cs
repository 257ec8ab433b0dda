// Stand-in for Unity's Component, MonoBehaviour and Transform.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    // Messages (Awake, Start, Update, ...) are private methods that the host finds by name.
    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            Host.InvokeLater(this, methodName, time);
        }

        public void CancelInvoke()
        {
            Host.CancelInvokes(this);
        }
    }

    public enum Space
    {
        World
    }

    // World position and rotation; moving a parent moves its children by the same amount.
    public class Transform : Component
    {
        Vector3 m_Position;
        public Quaternion rotation = Quaternion.identity;
        internal Transform parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            get { return m_Position; }
            set
            {
                Vector3 delta = value - m_Position;
                m_Position = value;
                foreach (Transform child in children)
                {
                    child.position += delta;
                }
            }
        }

        public void SetParent(Transform newParent)
        {
            if (parent != null)
            {
                parent.children.Remove(this);
            }
            parent = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
            }
        }

        // Moves by the translation turned by the rotation (self space).
        public void Translate(Vector3 translation)
        {
            position += rotation * translation;
        }

        // Turns about the world axes, the only space the scripts use.
        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            rotation = Quaternion.Euler(eulers) * rotation;
        }
    }
}
