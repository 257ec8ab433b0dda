// Stand-in for Unity's UnityEngine.Object: names, Destroy, DontDestroyOnLoad, Instantiate, and
// the rule that a destroyed object is == null and false.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        public HideFlags hideFlags;
        internal bool destroyed;

        public static bool operator ==(Object a, Object b)
        {
            if (Alive(a))
            {
                return ReferenceEquals(a, b);
            }
            return !Alive(b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object obj)
        {
            return Alive(obj);
        }

        public override bool Equals(object other)
        {
            return base.Equals(other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        static bool Alive(Object obj)
        {
            return !ReferenceEquals(obj, null) && !obj.destroyed;
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            Host.DestroyLater(obj, t);
        }

        /// <summary>
        /// The cast throws for a Component here, unlike Unity, which also accepts a component and
        /// keeps its whole GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).keep = true;
        }

        // Copies the object with its children and components; fields that point into the copied
        // hierarchy point at the copy. Awake runs on the copy at once.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent = null)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = Copy(original, map);
            Remap(map);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            if (parent != null)
            {
                copy.transform.SetParent(parent);
            }
            Host.Report(copy.name + " appears at " + position);
            foreach (MonoBehaviour behaviour in copy.GetComponentsInChildren<MonoBehaviour>())
            {
                Host.Awaken(behaviour);
            }
            return copy;
        }

        static GameObject Copy(GameObject original, Dictionary<Object, Object> map)
        {
            // The copy keeps the original's name, unlike Unity, which appends "(Clone)". The tests
            // compare these plain names, for example "YellowCar" and "Street1Cross".
            var copy = new GameObject(original.name);
            copy.tag = original.tag;
            copy.activeSelf = original.activeSelf;
            copy.transform.position = original.transform.position;
            copy.transform.rotation = original.transform.rotation;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component component in original.components)
            {
                if (component is Transform)
                {
                    continue;
                }
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour behaviour)
                {
                    behaviour.awoken = false;
                    behaviour.started = false;
                }
                copy.components.Add(clone);
                map[component] = clone;
            }
            foreach (Transform child in original.transform.children)
            {
                Copy(child.gameObject, map).transform.SetParent(copy.transform);
            }
            return copy;
        }

        static void Remap(Dictionary<Object, Object> map)
        {
            const BindingFlags fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            foreach (Object copy in map.Values)
            {
                if (!(copy is Component) || copy is Transform)
                {
                    continue;
                }
                for (System.Type type = copy.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(fields))
                    {
                        Object mapped;
                        if (field.GetValue(copy) is Object value && map.TryGetValue(value, out mapped))
                        {
                            field.SetValue(copy, mapped);
                        }
                    }
                }
            }
        }
    }

    public enum HideFlags
    {
        None,
        DontSave
    }

    public class HeaderAttribute : System.Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class SerializeField : System.Attribute
    {
    }
}
