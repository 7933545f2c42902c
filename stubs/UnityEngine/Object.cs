/*
 * Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
 * Transform, Behaviour, MonoBehaviour): only the members the game's scripts, the other stand-ins
 * and the host call. Objects live in Engine's scene list; Destroy removes them at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Only a GameObject is removed here, so destroying a component or any other object does
        /// nothing. Unity would also destroy a component passed to Destroy.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go)
                go.Remove();
        }

        // The first component of that type on an active object, as the host's call command wants.
        public static Object FindObjectOfType(Type type) =>
            Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent(type)).FirstOrDefault(c => c != null);

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.transform.root.gameObject.kept = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept, alive = true;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name, GameObject parent = null)
        {
            this.name = name;
            // Every object here gets a RectTransform as its transform. In Unity, a new GameObject
            // gets a plain Transform.
            transform = AddComponent<RectTransform>();
            transform.SetParent(parent?.transform);
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only the flag changes here. Unity would also send OnEnable or OnDisable, and Awake on
        /// first activation, to the object's behaviours.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour b)
                Engine.behaviours.Add(b);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy)
                return default;
            T found = GetComponent<T>();
            for (int i = 0; found == null && i < transform.childCount; i++)
                found = transform.GetChild(i).gameObject.GetComponentInChildren<T>();
            return found;
        }

        public T GetComponentInParent<T>()
        {
            T found = GetComponent<T>();
            return found != null || transform.parent == null ? found : transform.parent.gameObject.GetComponentInParent<T>();
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        internal void Remove()
        {
            foreach (Transform child in transform.children.ToList())
                child.gameObject.Remove();
            alive = activeSelf = false;
            transform.SetParent(null);
            Engine.objects.Remove(this);
            Engine.Stop(c => c.owner.gameObject == this);
        }
    }

    /// <summary>
    /// FindObjectsOfTypeAll searches only the GameObject list, so a component type gives an empty
    /// array here. Unity also returns components and assets of that type.
    /// </summary>
    public static class Resources
    {
        // Every object of the scene, inactive ones too, in the order they were made.
        public static T[] FindObjectsOfTypeAll<T>() where T : Object => Engine.objects.OfType<T>().ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 position { get; set; }
        public Quaternion rotation { get; set; }
        public int childCount => children.Count;
        public Transform root => parent == null ? this : parent.root;
        public Transform GetChild(int index) => children[index];
        public Transform FindChild(string name) => children.FirstOrDefault(c => c.name == name);

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            parent?.children.Add(this);
        }
    }

    public class RectTransform : Transform
    {
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal IEnumerator routine;
        internal double resumeAt;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal System.Reflection.MethodInfo update;

        public static void print(object message) => Debug.Log(message);

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.Start(new Coroutine { owner = this, routine = routine });

        public Coroutine StartCoroutine(string methodName)
        {
            var method = GetType().GetMethod(methodName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
            return Engine.Start(new Coroutine { owner = this, methodName = methodName, routine = (IEnumerator)method.Invoke(this, null) });
        }

        public void StopCoroutine(string methodName) => Engine.Stop(c => c.owner == this && c.methodName == methodName);
    }
}
