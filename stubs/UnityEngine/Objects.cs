// Stand-in for the Unity engine: Object (null semantics, Destroy, Instantiate), GameObject, Component,
// Transform (a real hierarchy with local and world pose) and the RequireComponent/HideInInspector attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int lastInstanceId;

        string objectName = "";
        internal int instanceId = ++lastInstanceId;
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public int GetInstanceID()
        {
            return instanceId;
        }

        // Unity's null: a destroyed object compares equal to null and is false.
        internal static bool IsNull(Object o)
        {
            return (object)o == null || o.destroyed;
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = IsNull(x), yNull = IsNull(y);
            if (xNull || yNull)
                return xNull && yNull;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public override bool Equals(object other)
        {
            return other == null ? IsNull(this) : other is Object o && this == o;
        }

        public override int GetHashCode()
        {
            return instanceId;
        }

        public static void Destroy(Object obj)
        {
            Host.QueueDestroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            Host.QueueDestroy(obj, t);
        }

        public static void DestroyObject(Object obj)
        {
            Host.QueueDestroy(obj, 0f);
        }

        /// <summary>
        /// Sets the keep flag on whatever GameObject it reaches, even a child; Unity's
        /// DontDestroyOnLoad works only for root GameObjects, or components on them, and logs a
        /// warning otherwise.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null)
                go.keepOnLoad = true;
        }

        public static Object Instantiate(Object original)
        {
            return Clone(original, false, Vector3.zero, Quaternion.identity);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Clone(original, true, position, rotation);
        }

        static Object Clone(Object original, bool placed, Vector3 position, Quaternion rotation)
        {
            if (IsNull(original))
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                Object copy = (Object)original.MemberwiseClone();
                copy.instanceId = ++lastInstanceId;
                copy.name = original.name + "(Clone)";
                return copy;
            }

            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root = CloneTree(source, map);
            foreach (Object clone in map.Values)
            {
                if (clone is Component c && !(c is Transform))
                    RemapFields(c, map);
            }
            root.name = source.name + "(Clone)";
            root.transform.localPosition = placed ? position : source.transform.position;
            root.transform.localRotation = placed ? rotation : source.transform.rotation;
            Host.AddToScene(root);
            if (root.activeSelf)
                GameObject.Activate(root);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, false);
            go.tag = source.tag;
            go.layer = source.layer;
            go.activeSelf = source.activeSelf;
            map[source] = go;
            foreach (Component c in source.components)
            {
                if (c.destroyed)
                    continue;
                if (c is Transform t)
                {
                    go.transform.localPosition = t.localPosition;
                    go.transform.localRotation = t.localRotation;
                    go.transform.localScale = t.localScale;
                    map[t] = go.transform;
                    continue;
                }
                var copy = (Component)c.MemberwiseClone();
                copy.instanceId = ++lastInstanceId;
                copy.owner = go;
                if (copy is Behaviour b)
                {
                    b.awoken = false;
                    b.live = false;
                }
                if (copy is MonoBehaviour mb)
                    mb.started = false;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children)
            {
                if (!child.gameObject.destroyed)
                    CloneTree(child.gameObject, map).transform.SetParentRaw(go.transform);
            }
            return go;
        }

        // Points every field of the clone that refers into the original hierarchy at its clone; arrays and
        // lists are copied. Delegates are dropped, as Unity does not copy them either.
        static void RemapFields(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(c);
                    if (value is Delegate)
                        f.SetValue(c, null);
                    else if (value != null && !(value is ValueType) && !(value is string))
                        f.SetValue(c, Remap(value, map));
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
                return map.TryGetValue(o, out Object clone) ? clone : o;
            if (value is Array array && array.Rank == 1)
            {
                var copy = (Array)array.Clone();
                if (!array.GetType().GetElementType().IsValueType)
                {
                    for (int i = 0; i < copy.Length; i++)
                        copy.SetValue(Remap(copy.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                    copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene;
        internal bool keepOnLoad;
        readonly Transform ownTransform;

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            ownTransform = new Transform();
            ownTransform.owner = this;
            components.Add(ownTransform);
            if (inScene)
                Host.AddToScene(this);
        }

        public Transform transform { get { return ownTransform; } }

        public GameObject gameObject { get { return this; } }

        /// <summary>
        /// Any string is accepted as a tag in this stub, and nothing checks it against a list of
        /// defined tags; in Unity, assigning a tag that is not defined throws a UnityException.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        /// <summary>
        /// Any int is accepted as a layer in this stub; Unity accepts only layers 0 to 31 and logs
        /// an error for other values.
        /// </summary>
        public int layer { get; set; }

        public bool activeSelf { get; internal set; } = true;

        public bool activeInHierarchy
        {
            get
            {
                if (!inScene || destroyed || !activeSelf)
                    return false;
                Transform parent = ownTransform.parentTransform;
                return parent == null || parent.gameObject.activeInHierarchy;
            }
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value)
                return;
            bool wasActive = activeInHierarchy;
            activeSelf = value;
            Host.ActiveChanged(this, wasActive);
        }

        // Sends Awake/OnEnable to the components of an object that has just become active in the hierarchy,
        // then to its active children.
        internal static void Activate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (!go.activeInHierarchy)
                    return;
                if (c is Behaviour b && !b.destroyed)
                    b.Activated();
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (go.activeInHierarchy && child.gameObject.activeSelf && child.parentTransform == go.transform)
                    Activate(child.gameObject);
            }
        }

        // Sends OnDisable and stops the coroutines of an object that has just become inactive, then its children.
        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is Behaviour b)
                    b.Deactivated();
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                    Deactivate(child.gameObject);
            }
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (!c.destroyed && c is T found)
                    return found;
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            var found = new List<T>();
            foreach (Component c in components)
            {
                if (!c.destroyed && c is T t)
                    found.Add(t);
            }
            return found.ToArray();
        }

        // Depth first through this object and its children, active objects only.
        public T GetComponentInChildren<T>()
        {
            if (!activeSelf)
                return default(T);
            T found = GetComponent<T>();
            if (found != null)
                return found;
            foreach (Transform child in ownTransform.children)
            {
                found = child.gameObject.GetComponentInChildren<T>();
                if (found != null)
                    return found;
            }
            return default(T);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = ownTransform; t != null; t = t.parentTransform)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                    return found;
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent require in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (require.requiredType != null && GetComponentOfType(require.requiredType) == null)
                    AddComponent(require.requiredType);
            }
            var c = (Component)Activator.CreateInstance(componentType, true);
            c.owner = this;
            components.Add(c);
            if (c is Behaviour b && activeInHierarchy)
                b.Activated();
            return c;
        }

        Component GetComponentOfType(Type type)
        {
            foreach (Component c in components)
            {
                if (!c.destroyed && type.IsInstanceOfType(c))
                    return c;
            }
            return null;
        }

        // Active objects only. A name with '/' is a path: each segment is the parent of the next; a leading
        // '/' starts at a root object.
        public static GameObject Find(string name)
        {
            string[] path = name.Split('/');
            bool fromRoot = name.StartsWith("/");
            foreach (GameObject go in Host.SceneObjects())
            {
                if (go.activeInHierarchy && MatchesPath(go.transform, path, fromRoot))
                    return go;
            }
            return null;
        }

        static bool MatchesPath(Transform t, string[] path, bool fromRoot)
        {
            int first = fromRoot ? 1 : 0;
            for (int i = path.Length - 1; i >= first; i--)
            {
                if (t == null || t.gameObject.name != path[i])
                    return false;
                t = i > first ? t.parentTransform : t;
            }
            return !fromRoot || t.parentTransform == null;
        }

        /// <summary>
        /// A tag that is not defined simply finds nothing here and gives null; Unity's
        /// FindGameObjectWithTag throws a UnityException for a tag that is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in Host.SceneObjects())
            {
                if (go.activeInHierarchy && go.tag == tag)
                    return go;
            }
            return null;
        }

        /// <summary>
        /// A tag that is not defined gives an empty array in this stub; Unity's
        /// FindGameObjectsWithTag throws a UnityException for it.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var found = new List<GameObject>();
            foreach (GameObject go in Host.SceneObjects())
            {
                if (go.activeInHierarchy && go.tag == tag)
                    found.Add(go);
            }
            return found.ToArray();
        }

        // Like Unity's default (a receiver is required), a message nobody receives is logged as an error.
        public void SendMessage(string methodName)
        {
            if (!Messages.Send(this, methodName, null, false))
                Host.Error("SendMessage " + methodName + " has no receiver!");
        }

        public void SendMessage(string methodName, object value)
        {
            if (!Messages.Send(this, methodName, value, true))
                Host.Error("SendMessage " + methodName + " has no receiver!");
        }

        public void BroadcastMessage(string methodName)
        {
            if (!Broadcast(methodName, null, false))
                Host.Error("BroadcastMessage " + methodName + " has no receiver!");
        }

        public void BroadcastMessage(string methodName, object value)
        {
            if (!Broadcast(methodName, value, true))
                Host.Error("BroadcastMessage " + methodName + " has no receiver!");
        }

        bool Broadcast(string methodName, object value, bool hasValue)
        {
            bool received = Messages.Send(this, methodName, value, hasValue);
            foreach (Transform child in ownTransform.children.ToArray())
                received |= child.gameObject.Broadcast(methodName, value, hasValue);
            return received;
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject { get { return owner; } }

        public Transform transform { get { return owner.transform; } }

        public override string name
        {
            get { return owner.name; }
            set { owner.name = value; }
        }

        public string tag { get { return owner.tag; } }

        public bool CompareTag(string tag)
        {
            return owner.tag == tag;
        }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }
    }

    public enum Space
    {
        World,
        Self
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPositionValue;
        Quaternion localRotationValue = Quaternion.identity;
        Vector3 localScaleValue = Vector3.one;

        internal Transform()
        {
        }

        public Vector3 localPosition
        {
            get { return localPositionValue; }
            set { localPositionValue = value; }
        }

        public Quaternion localRotation
        {
            get { return localRotationValue; }
            set { localRotationValue = value.Normalized(); }
        }

        public Vector3 localScale
        {
            get { return localScaleValue; }
            set { localScaleValue = value; }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPositionValue : parentTransform.TransformPoint(localPositionValue); }
            set { localPositionValue = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotationValue : parentTransform.rotation * localRotationValue; }
            set { localRotation = parentTransform == null ? value : parentTransform.rotation.Inverse() * value; }
        }

        /// <summary>
        /// Internal in this stub; in Unity, lossyScale is a public read-only property of Transform.
        /// </summary>
        internal Vector3 lossyScale
        {
            get { return parentTransform == null ? localScaleValue : Vector3.Scale(parentTransform.lossyScale, localScaleValue); }
        }

        /// <summary>
        /// Internal in this stub; in Unity, TransformPoint and InverseTransformPoint are public
        /// methods of Transform.
        /// </summary>
        internal Vector3 TransformPoint(Vector3 local)
        {
            Vector3 p = localRotationValue.Rotate(Vector3.Scale(localScaleValue, local)) + localPositionValue;
            return parentTransform == null ? p : parentTransform.TransformPoint(p);
        }

        internal Vector3 InverseTransformPoint(Vector3 world)
        {
            Vector3 p = parentTransform == null ? world : parentTransform.InverseTransformPoint(world);
            p = localRotationValue.Inverse().Rotate(p - localPositionValue);
            return new Vector3(Divide(p.x, localScaleValue.x), Divide(p.y, localScaleValue.y), Divide(p.z, localScaleValue.z));
        }

        static float Divide(float a, float b)
        {
            return b == 0f ? 0f : a / b;
        }

        public Vector3 right { get { return rotation.Rotate(Vector3.right); } }

        public Vector3 up { get { return rotation.Rotate(Vector3.up); } }

        public Vector3 forward { get { return rotation.Rotate(Vector3.forward); } }

        // Setting the parent keeps the world position, rotation and (as far as it can) scale.
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Transform newParent = IsNull(value) ? null : value;
                if (ReferenceEquals(newParent, parentTransform))
                    return;
                for (Transform t = newParent; t != null; t = t.parentTransform)
                {
                    if (ReferenceEquals(t, this))
                        return;
                }
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                Vector3 worldScale = lossyScale;
                bool wasActive = gameObject.activeInHierarchy;
                SetParentRaw(newParent);
                position = worldPosition;
                rotation = worldRotation;
                if (newParent != null)
                {
                    Vector3 parentScale = newParent.lossyScale;
                    localScaleValue = new Vector3(
                        parentScale.x == 0f ? localScaleValue.x : worldScale.x / parentScale.x,
                        parentScale.y == 0f ? localScaleValue.y : worldScale.y / parentScale.y,
                        parentScale.z == 0f ? localScaleValue.z : worldScale.z / parentScale.z);
                }
                else
                    localScaleValue = worldScale;
                Host.ActiveChanged(gameObject, wasActive);
            }
        }

        internal void SetParentRaw(Transform newParent)
        {
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
        }

        public int childCount { get { return children.Count; } }

        /// <summary>
        /// An index out of range throws the list's ArgumentOutOfRangeException in this stub; Unity
        /// throws a UnityException reporting that the Transform child is out of bounds.
        /// </summary>
        public Transform GetChild(int index)
        {
            return children[index];
        }

        // A direct child by name, or a path "a/b" of direct children; inactive children are found too.
        public Transform Find(string name)
        {
            Transform current = this;
            foreach (string part in name.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in current.children)
                {
                    if (child.gameObject.name == part)
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null)
                    return null;
                current = next;
            }
            return current;
        }

        public Transform FindChild(string name)
        {
            return Find(name);
        }

        public void DetachChildren()
        {
            foreach (Transform child in children.ToArray())
                child.parent = null;
        }

        public void Translate(Vector3 translation)
        {
            Translate(translation, Space.Self);
        }

        public void Translate(Vector3 translation, Space relativeTo)
        {
            position = position + (relativeTo == Space.World ? translation : rotation.Rotate(translation));
        }

        public void Rotate(Vector3 eulerAngles)
        {
            localRotation = localRotationValue * Quaternion.Euler(eulerAngles);
        }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 direction = worldPosition - position;
            if (direction.sqrMagnitude > 0f)
                rotation = Quaternion.LookRotation(direction);
        }

        public void LookAt(Transform target)
        {
            LookAt(target.position);
        }

        // Walks the live child list by index, as Unity does.
        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < children.Count; i++)
                yield return children[i];
        }
    }

    /// <summary>
    /// Only the constructor with one type is defined in this stub; Unity's RequireComponent also
    /// has constructors that take two or three component types.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type requiredType;

        public RequireComponent(Type requiredComponent)
        {
            requiredType = requiredComponent;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }
}
