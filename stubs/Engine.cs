// A stand-in for the Unity engine, written from the calls in src/: objects, components and the
// engine's clock, input and log. It renders, plays and simulates nothing; it keeps what is set on it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        public string name;

        //Clones the whole GameObject of a component, with its children and components.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
            Component component = (Component)original;
            GameObject clone = Clone(component.gameObject);
            clone.name += "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return clone.components[component.gameObject.components.IndexOf(component)];
        }

        static GameObject Clone(GameObject original) {
            GameObject clone = new GameObject(original.name) { tag = original.tag };
            clone.transform.position = original.transform.position;
            clone.transform.rotation = original.transform.rotation;
            foreach (Component c in original.components.Skip(1)) {
                Component copy = (Component)c.MemberwiseClone();
                copy.gameObject = clone;
                clone.components.Add(copy);
            }
            foreach (Transform child in original.transform.children) {
                Clone(child.gameObject).transform.parent = clone.transform;
            }
            return clone;
        }

        //The GameObject is taken out once t seconds of Time.time have passed.
        public static void Destroy(Object obj, float t) {
            ((GameObject)obj).destroyAt = Time.time + t;
        }

        //The live GameObjects and their components of type T.
        public static T[] FindObjectsOfType<T>() where T : Object {
            GameObject.live.RemoveAll(o => o.gone);
            return GameObject.live.SelectMany(o => o.components.Prepend<Object>(o)).OfType<T>().ToArray();
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
        public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
    }

    public sealed class GameObject : Object {
        internal static readonly List<GameObject> live = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal float destroyAt = float.PositiveInfinity;
        public string tag = "Untagged";

        public GameObject(string name) {
            this.name = name;
            live.Add(this);
            AddComponent<Transform>();
        }

        internal bool gone {
            get { return Time.time >= destroyAt || (transform.parent != null && transform.parent.gameObject.gone); }
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }

        public T AddComponent<T>() where T : Component, new() {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component {
            return components.OfType<T>().FirstOrDefault();
        }

        public static GameObject Find(string name) {
            return FindObjectsOfType<GameObject>().FirstOrDefault(o => o.name == name);
        }

        //Calls the method of that name, with or without the value, on every script of this object.
        public void SendMessage(string methodName, object value = null) {
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToArray()) {
                MethodInfo method = script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (method != null) {
                    object[] args = method.GetParameters().Length == 0 ? null : new[] { value };
                    method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
                }
            }
        }
    }

    public class Transform : Component {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentNow;

        public Transform parent {
            get { return parentNow; }
            set {
                if (parentNow != null) parentNow.children.Remove(this);
                parentNow = value;
                if (value != null) value.children.Add(this);
            }
        }

        public Transform FindChild(string name) {
            return children.FirstOrDefault(c => c.gameObject.name == name);
        }

        //Rotates about the object's own axes.
        public void Rotate(Vector3 eulerAngles) {
            rotation = rotation * Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z);
        }

        public Vector3 TransformDirection(Vector3 direction) {
            return rotation * direction;
        }
    }

    public static class Time {
        //Set by whatever runs the frames.
        public static float time { get; set; }
    }

    public static class Input {
        //The button released in this frame, set by whatever runs the frames.
        public static string releasedButton;

        public static bool GetButtonUp(string buttonName) {
            return buttonName == releasedButton;
        }
    }

    public static class Debug {
        public static void Log(object message) {
            Console.WriteLine(message);
        }
    }

    public static class Application {
        public static bool quitRequested { get; private set; }

        //Records the request; the process goes on.
        public static void Quit() {
            quitRequested = true;
        }

        //Empties the scene and sets the clock, input and quit request back, for a new scene.
        public static void NewScene() {
            GameObject.live.Clear();
            Time.time = 0f;
            Input.releasedButton = null;
            quitRequested = false;
        }
    }
}
