// Stand-in for the Unity engine (UnityEngine), which does not run here: objects, components and
// transforms, with only the members that src/ calls and the few that a host needs to build scenes.
// Engine.cs runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // Removes a component, or a whole GameObject, at the end of the frame once t seconds have passed.
        public static void Destroy(Object obj, float t) => Engine.destroyed.Add((obj, Time.time + t));
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public Transform transform;

        // A new object joins the loaded scene.
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;
        public Animation animation => GetComponent(typeof(Animation)) as Animation;
        public Rigidbody rigidbody => GetComponent(typeof(Rigidbody)) as Rigidbody;

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            (component as MonoBehaviour)?.Send("Awake");
            return component;
        }

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public Component[] GetComponents(Type type) => components.Where(type.IsInstanceOfType).ToArray();

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeSelf && o.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public Animation animation => gameObject.animation;
        public Rigidbody rigidbody => gameObject.rigidbody;
        public AudioSource audio => GetComponent(typeof(AudioSource)) as AudioSource;
        public Renderer renderer => GetComponent(typeof(Renderer)) as Renderer;

        public Component GetComponent(Type type) => gameObject.GetComponent(type);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        // Calls a message method such as Start or OnTriggerEnter where the script has one.
        internal void Send(string message, params object[] args) =>
            GetType().GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);

        public void Invoke(string methodName, float time) => Engine.After(this, time, () => Send(methodName));

        // Runs the routine to its first yield now, and on after each WaitForSeconds.
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
                Engine.After(this, (routine.Current as WaitForSeconds)?.seconds ?? 0, () => StartCoroutine(routine));
        }
    }

    public class Transform : Component
    {
        Vector3 localPosition;
        Quaternion localRotation = Quaternion.identity;
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
            set => localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
        }

        public Quaternion rotation
        {
            get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform == null ? value.normalized : Quaternion.Inverse(parentTransform.rotation) * value.normalized;
        }

        public Vector3 eulerAngles { set => rotation = Quaternion.Euler(value.x, value.y, value.z); }

        public Vector3 forward { set => rotation = Quaternion.LookRotation(value, Vector3.up); }

        // A new parent keeps the world pose; from then on the child moves and turns with it.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        public Transform Find(string name) => children.FirstOrDefault(c => c.gameObject.name == name);

        public void LookAt(Transform target) => forward = target.position - position;

        public void Translate(Vector3 translation) => position += rotation * translation;
    }

    public enum PlayMode { StopAll }

    public enum WrapMode { Once, Loop }

    public class AnimationClip : Object
    {
        public float length;
    }

    public class AnimationState
    {
        public int layer;
        public float speed = 1;
        public WrapMode wrapMode = WrapMode.Loop;
        internal AnimationClip clip;
    }

    public class Animation : Component
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        string current;
        float startTime;

        public void AddClip(AnimationClip clip) => states[clip.name] = new AnimationState { clip = clip };

        public AnimationState this[string name] => states[name];

        // A clip that is already playing goes on without rewinding; any other clip stops.
        public void Play(string animation, PlayMode mode)
        {
            if (IsPlaying(animation))
                return;
            current = animation;
            startTime = Time.time;
        }

        public void CrossFade(string animation, float fadeLength, PlayMode mode) => Play(animation, mode);

        public bool IsPlaying(string name) => current == name
            && (states[name].wrapMode == WrapMode.Loop || (Time.time - startTime) * states[name].speed < states[name].clip.length);

        // The clip that plays now, for the host to print.
        public string playing => current != null && IsPlaying(current) ? current : "-";
    }

    public class AudioClip : Object { }

    // An inactive object's source is silent, and sounds again when the object is activated, as a
    // source that plays on awake does.
    public class AudioSource : Component
    {
        public bool loop;
        public AudioClip clip;
        AudioClip sounding;

        public void Play() => sounding = clip;
        public void Stop() => sounding = null;
        public bool isPlaying => sounding != null && gameObject.activeSelf;
    }

    public class Rigidbody : Component
    {
        public bool useGravity;
    }

    public class Renderer : Behaviour { }

    public class Collider : Component { }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }
}
