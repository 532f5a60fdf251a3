// Stands in for the Unity engine: objects, components and a plain player loop that calls the
// scripts' messages, runs their coroutines, fires triggers and destroys objects. No rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        internal readonly int id = ++lastId;
        public string name;

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Instantiate(original, position, rotation, null);
        }

        /// <summary>Copies the original's object with its children and components; position is in world space.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            GameObject copy = source.Copy(source.name + "(Clone)", parent);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Wake(copy);
            if (original is GameObject)
            {
                return copy as T;
            }
            return copy.components[source.components.IndexOf(original as Component)] as T;
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0);
        }

        /// <summary>Takes effect at the end of the frame once t scaled seconds have passed; null is ignored.</summary>
        public static void Destroy(Object obj, float t)
        {
            if (obj != null)
            {
                Engine.destroying.Add((obj, Time.time + t));
            }
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            this.components.Add(transform);
            Engine.objects.Add(this);
            foreach (Type type in components)
            {
                AddComponent(type);
            }
        }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// No OnEnable or OnDisable is sent here, unlike Unity. Activating an object only gives a
        /// first Awake to behaviours that have not been woken yet.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.Wake(this);
        }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            Engine.Wake(this);
            return component;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default;
        }

        /// <summary>This object first, then its children in order, active or not.</summary>
        public T GetComponentInChildren<T>()
        {
            // Unity's GetComponentInChildren skips inactive objects unless asked not to; this one
            // searches them too.
            T found = GetComponent<T>();
            for (int i = 0; found == null && i < transform.childCount; i++)
            {
                found = transform.GetChild(i).gameObject.GetComponentInChildren<T>();
            }
            return found;
        }

        public static GameObject Find(string name)
        {
            // Matches the exact name only; Unity's Find also accepts a path such as "canvas/menu".
            return Engine.objects.Find(g => g.activeInHierarchy && g.name == name);
        }

        public static GameObject FindWithTag(string tag)
        {
            return FindGameObjectWithTag(tag);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.objects.Find(g => g.activeInHierarchy && g.tag == tag);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.FindAll(g => g.activeInHierarchy && g.tag == tag).ToArray();
        }

        internal GameObject Copy(string name, Transform parent)
        {
            GameObject copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.rotation = transform.rotation;
            copy.transform.localScale = transform.localScale;
            foreach (Component component in components)
            {
                if (component is Transform)
                {
                    continue;
                }
                Component clone = (Component)Activator.CreateInstance(component.GetType());
                // Field values are copied as they are, so a reference to the original's own
                // objects, or to a list, still points at the original. Unity instead redirects
                // references inside the copied hierarchy to the copy and clones serialized lists.
                for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        field.SetValue(clone, field.GetValue(component));
                    }
                }
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Copy(child.gameObject.name, copy.transform);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;

        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        /// <summary>World position: the parent's position plus the local one.</summary>
        public Vector3 position
        {
            // Only the parent's position is added. The parent's rotation and scale are ignored,
            // unlike Unity, where a scaled or rotated parent also changes its children's world
            // offsets.
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        /// <summary>Setting it keeps the world position.</summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }

    public class MonoBehaviour : Component
    {
        /// <summary>Runs to the first yield now; the rest runs in the frames that follow.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Routine running = new Engine.Routine { owner = this, steps = routine };
            Engine.routines.Add(running);
            Engine.Resume(running);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class SerializeField : Attribute
    {
    }

    /// <summary>
    /// The host's side of the stand-in: the scene's objects and the frame step.
    /// </summary>
    public static class Engine
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public int frame;
            public float due;
        }

        /// <summary>The live objects of the loaded scene; prefabs are kept out of it.</summary>
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<(Object obj, float due)> destroying = new List<(Object obj, float due)>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static bool loading;
        static int frame;

        /// <summary>Takes a built object and its children out of the scene, to serve as a prefab.</summary>
        public static GameObject Prefab(GameObject prefab)
        {
            objects.Remove(prefab);
            foreach (Transform child in prefab.transform.children)
            {
                Prefab(child.gameObject);
            }
            return prefab;
        }

        /// <summary>One frame after realSeconds of real time.</summary>
        public static void Step(float realSeconds)
        {
            // Each frame runs Start, triggers, Update, coroutines and due destroys in that order.
            // FixedUpdate, LateUpdate, OnTriggerStay2D and OnTriggerExit2D are never sent, unlike
            // Unity.
            frame++;
            Time.deltaTime = realSeconds * Time.timeScale;
            Time.time += Time.deltaTime;
            StartNew();
            Triggers();
            foreach (Component behaviour in Behaviours())
            {
                Send(behaviour, "Update");
            }
            foreach (Routine routine in routines.ToArray())
            {
                if (routine.frame < frame && Time.time >= routine.due)
                {
                    Resume(routine);
                }
            }
            List<(Object obj, float due)> due = destroying.FindAll(d => Time.time >= d.due);
            destroying.RemoveAll(d => Time.time >= d.due);
            foreach ((Object obj, float _) in due)
            {
                Remove(obj);
            }
        }

        internal static void Load(Action build)
        {
            foreach (GameObject old in objects)
            {
                old.destroyed = true;
            }
            objects.Clear();
            routines.Clear();
            destroying.Clear();
            touching.Clear();
            loading = true;
            build();
            loading = false;
            foreach (GameObject root in objects.FindAll(g => g.transform.parent == null))
            {
                Wake(root);
            }
            StartNew();
        }

        /// <summary>Awake, once, on the behaviours of an active scene object and its children.</summary>
        internal static void Wake(GameObject target)
        {
            if (loading || !target.activeInHierarchy || !objects.Contains(target))
            {
                return;
            }
            foreach (Component component in target.components.ToArray())
            {
                if (component is MonoBehaviour && !component.awoken)
                {
                    component.awoken = true;
                    Send(component, "Awake");
                }
            }
            foreach (Transform child in target.transform.children.ToArray())
            {
                Wake(child.gameObject);
            }
        }

        internal static void Resume(Routine routine)
        {
            // A routine stops only when its object is destroyed. In Unity, deactivating the object
            // also stops its coroutines.
            if (routine.owner.gameObject.destroyed || !routine.steps.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            routine.frame = frame;
            // Any yield other than WaitForSeconds waits one frame. A yielded nested IEnumerator is
            // therefore not run as a sub-coroutine, as Unity would run it.
            routine.due = Time.time + (routine.steps.Current is WaitForSeconds wait ? wait.seconds : 0);
        }

        static void StartNew()
        {
            foreach (Component behaviour in Behaviours())
            {
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
        }

        static List<Component> Behaviours()
        {
            List<Component> behaviours = new List<Component>();
            foreach (GameObject live in objects)
            {
                if (live.activeInHierarchy)
                {
                    behaviours.AddRange(live.components.FindAll(c => c is MonoBehaviour && c.awoken));
                }
            }
            return behaviours;
        }

        static void Send(Component behaviour, string message, params object[] args)
        {
            if (behaviour.gameObject.destroyed || !behaviour.gameObject.activeInHierarchy)
            {
                return;
            }
            MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        /// <summary>
        /// OnTriggerEnter2D on both objects when two boxes first overlap and one has a simulated Rigidbody2D.
        /// A collider on an unsimulated Rigidbody2D takes no part.
        /// </summary>
        static void Triggers()
        {
            // Every overlap fires OnTriggerEnter2D, whatever isTrigger says. Unity fires it only
            // when at least one of the two colliders is a trigger, and sends collision messages
            // otherwise.
            List<Collider2D> colliders = new List<Collider2D>();
            foreach (GameObject live in objects)
            {
                Rigidbody2D body = live.GetComponent<Rigidbody2D>();
                if (live.activeInHierarchy && (body == null || body.simulated))
                {
                    colliders.AddRange(live.components.FindAll(c => c is Collider2D).ConvertAll(c => (Collider2D)c));
                }
            }
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            foreach (Collider2D a in colliders)
            {
                foreach (Collider2D b in colliders)
                {
                    if (a.id < b.id && (HasBody(a) || HasBody(b)) && Overlap(a.transform, b.transform))
                    {
                        now.Add((a, b));
                    }
                }
            }
            foreach ((Collider2D a, Collider2D b) in now)
            {
                if (!touching.Contains((a, b)))
                {
                    foreach (Component behaviour in a.gameObject.components.FindAll(c => c is MonoBehaviour))
                    {
                        Send(behaviour, "OnTriggerEnter2D", b);
                    }
                    foreach (Component behaviour in b.gameObject.components.FindAll(c => c is MonoBehaviour))
                    {
                        Send(behaviour, "OnTriggerEnter2D", a);
                    }
                }
            }
            touching = now;
        }

        static bool HasBody(Collider2D collider)
        {
            Rigidbody2D body = collider.GetComponent<Rigidbody2D>();
            return body != null && body.simulated;
        }

        static bool Overlap(Transform a, Transform b)
        {
            Vector3 pa = a.position, pb = b.position;
            return Math.Abs(pa.x - pb.x) * 2 < a.localScale.x + b.localScale.x && Math.Abs(pa.y - pb.y) * 2 < a.localScale.y + b.localScale.y;
        }

        static void Remove(Object obj)
        {
            if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
                return;
            }
            GameObject target = (GameObject)obj;
            target.transform.parent?.children.Remove(target.transform);
            Drop(target);
        }

        static void Drop(GameObject target)
        {
            target.destroyed = true;
            objects.Remove(target);
            foreach (Transform child in target.transform.children)
            {
                Drop(child.gameObject);
            }
        }
    }
}
