// Stand-in of the Unity engine: scene objects, components, behaviours and the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.InputSystem;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>Copies the object with its components (a prefab, say) into the scene.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.name + "(Clone)");
            // Children are not copied, unlike Unity, which clones the whole hierarchy.
            foreach (Component component in original.components.Skip(1))
            {
                Component clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                (clone as MonoBehaviour)?.Renew();
                copy.components.Add(clone);
            }
            copy.SetActive(original.activeSelf);
            copy.transform.position = position;
            copy.transform.eulerAngles = rotation.eulerAngles;
            return copy;
        }

        /// <summary>Takes the object and its children out of the scene.</summary>
        public static void Destroy(Object obj)
        {
            // Takes effect at once, and a Component passed in is left in place, unlike Unity,
            // which defers destruction to the end of the frame and removes components too.
            if (obj is GameObject gameObject)
            {
                GameObject.scene.RemoveAll(g => g.IsWithin(gameObject));
            }
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return GameObject.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.Prepend<Object>(g)).OfType<T>().ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal static List<GameObject> scene = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        public Transform transform;

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            scene.Add(this);
        }

        /// <summary>
        /// Only sets the flag and calls no OnEnable or OnDisable, unlike Unity.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        internal bool IsWithin(GameObject root)
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                if (t == root.transform) return true;
            }
            return false;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        private Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (!components.Any(required.m_Type0.IsInstanceOfType)) AddComponent(required.m_Type0);
            }
            // Awake waits for the next Engine.Step, unlike Unity, which calls it inside
            // AddComponent on an active object.
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return scene.Where(g => g.IsWithin(this)).SelectMany(g => g.components.OfType<T>()).ToArray();
        }

        public static GameObject Find(string name)
        {
            return scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        /// <summary>
        /// Calls the method, private ones too, on each behaviour of the object. As the host's delivery,
        /// a number is converted to the parameter's type and an input is wrapped in an InputValue.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                MethodInfo method = behaviour.GetType().GetMethods(MonoBehaviour.Any).FirstOrDefault(m => m.Name == methodName);
                // A method that no behaviour has is skipped silently, unlike Unity, whose default
                // options log an error when nothing receives the message.
                if (method == null) continue;
                object[] args = method.GetParameters().Select(p => p.ParameterType == typeof(InputValue) ? new InputValue(value)
                    : value is IConvertible && p.ParameterType.IsPrimitive ? Convert.ChangeType(value, p.ParameterType) : value).ToArray();
                method.Invoke(method.IsStatic ? null : behaviour, MonoBehaviour.Any | BindingFlags.DoNotWrapExceptions, null, args, null);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    /// <summary>Position in world space; children follow their parent as it moves.</summary>
    public class Transform : Component
    {
        private Transform parentTransform;
        private Vector3 localPosition;
        public Vector3 eulerAngles;

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                parentTransform = value;
                position = world;
            }
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        private class Routine
        {
            public IEnumerator body;
            public float resumeAt;
        }

        internal bool awoken;
        internal bool started;
        private List<Routine> routines = new List<Routine>();

        internal void Renew()
        {
            awoken = started = false;
            routines = new List<Routine>();
        }

        /// <summary>Runs the routine to its first yield at once; the frame loop resumes it when due.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Resume(new Routine { body = routine });
        }

        private void Resume(Routine routine)
        {
            routines.Remove(routine);
            if (!routine.body.MoveNext()) return;
            // A yield of null is due at once, so a routine started in Update resumes again in the
            // same Step's coroutine pass, unlike Unity, which waits a frame.
            routine.resumeAt = Time.time + (routine.body.Current is WaitForSeconds wait ? wait.seconds : 0f);
            routines.Add(routine);
        }

        internal void RunCoroutines()
        {
            foreach (Routine routine in routines.Where(r => Time.time >= r.resumeAt).ToList())
            {
                Resume(routine);
            }
        }

        internal void Call(string methodName)
        {
            GetType().GetMethod(methodName, Any, Type.EmptyTypes)?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>The frame loop of the stand-in, stepped by the host or a test.</summary>
    public static class Engine
    {
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Each(b => { if (!b.awoken) { b.awoken = true; b.Call("Awake"); } }, false);
            Each(b => { if (!b.started) { b.started = true; b.Call("Start"); } }, true);
            Each(b => b.Call("Update"), true);
            Each(b => b.RunCoroutines(), true);
            Each(b => b.Call("OnGUI"), true);
        }

        /// <summary>Runs the action on each behaviour of the active objects; a script's exception is logged.</summary>
        internal static void Each(Action<MonoBehaviour> action, bool enabledOnly, bool activeOnly = true)
        {
            foreach (GameObject g in GameObject.scene.ToList())
            {
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
                {
                    if ((activeOnly && !g.activeInHierarchy) || (enabledOnly && !b.enabled) || !GameObject.scene.Contains(g)) continue;
                    try
                    {
                        action(b);
                    }
                    catch (Exception e)
                    {
                        Debug.Log(e);
                    }
                }
            }
        }
    }
}
