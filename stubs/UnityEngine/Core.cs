/*
 * Stand-in for the Unity engine, not the engine: the objects, components and transforms that the
 * game's scripts call, plus AddComponent and the prefab flag that the host uses to build scenes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class Object
    {
        public virtual string name { get; set; }

        public static void Destroy(Object obj)
        {
            // Only a GameObject is queued for removal, so destroying a component does nothing
            // here, unlike Unity, which removes the component.
            if (obj is GameObject gameObject)
                Engine.destroyed.Add(gameObject);
        }

        /// <summary>
        /// Only a GameObject can be cloned here, whereas Unity also accepts a component and clones
        /// its object.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject clone = Engine.Clone(original as GameObject);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            Engine.Wake(clone);
            return clone as T;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.Active().Select(gameObject => gameObject.GetComponent<T>()).FirstOrDefault(found => found != null);
        }

        internal Object ShallowCopy() => (Object)MemberwiseClone();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal bool inScene;
        internal readonly List<Component> components = new List<Component>();

        // A prefab lies outside the scene: it gets no calls until Instantiate clones it in.
        public GameObject(string name, bool prefab = false)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            if (!prefab)
            {
                inScene = true;
                Engine.objects.Add(this);
            }
        }

        public Transform transform { get; }
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => inScene && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public bool CompareTag(string tag) => this.tag == tag;

        /// <summary>
        /// Activating only sends Awake where it is still due. No OnEnable or OnDisable is sent
        /// here, unlike Unity.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value)
                Engine.Wake(this);
        }

        public static GameObject FindGameObjectWithTag(string tag) => Engine.Active().FirstOrDefault(gameObject => gameObject.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag => gameObject.tag;
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.time + time));
    }

    public class ScriptableObject : Object { }

    // Positions and scales only: a child follows its parent's position and scale, so a parent
    // flipped by a negative x scale mirrors it. Rotation is kept but moves nothing.
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation = Quaternion.identity;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }

        public Vector3 lossyScale => parent == null ? localScale : new Vector3(parent.lossyScale.x * localScale.x, parent.lossyScale.y * localScale.y, 1);

        public Vector3 position
        {
            get
            {
                if (parent == null)
                    return localPosition;
                Vector3 origin = parent.position, scale = parent.lossyScale;
                return new Vector3(origin.x + scale.x * localPosition.x, origin.y + scale.y * localPosition.y, localPosition.z);
            }
            set
            {
                if (parent == null)
                {
                    localPosition = value;
                    return;
                }
                Vector3 origin = parent.position, scale = parent.lossyScale;
                localPosition = new Vector3((value.x - origin.x) / scale.x, (value.y - origin.y) / scale.y, value.z);
            }
        }

        // Keeps the world position and scale, as Unity does.
        public void SetParent(Transform newParent)
        {
            Vector3 worldPosition = position, worldScale = lossyScale;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            position = worldPosition;
            localScale = newParent == null ? worldScale : new Vector3(worldScale.x / newParent.lossyScale.x, worldScale.y / newParent.lossyScale.y, 1);
        }

        public bool IsChildOf(Transform other) => this == other || (parent != null && parent.IsChildOf(other));

        public void Rotate(float x, float y, float z)
        {
            Vector3 angles = rotation.eulerAngles;
            rotation = Quaternion.Euler(angles.x + x, angles.y + y, angles.z + z);
        }

        /// <summary>
        /// Moves along world axes whatever the rotation, unlike Unity, whose Translate defaults to
        /// the object's own axes.
        /// </summary>
        public void Translate(Vector3 translation) => position = position + translation;
    }
}
