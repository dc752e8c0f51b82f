// Stand-in for the Unity engine's scene objects (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform): the members the scripts call, doing their plain work.
// It is not the engine; Host (Host.cs) runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // A destroyed object tests false, as in the engine.
        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        public static void Destroy(Object obj, float t = 0f) => Host.destroys.Add((obj, Host.now + t));

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var copy = Host.Copy(original as GameObject, null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.activeSelf = false;
            copy.SetActive(true);
            return copy as T;
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            var found = Host.Live().Where(type.IsInstanceOfType).ToArray();
            var array = (Object[])Array.CreateInstance(type, found.Length);
            Array.Copy(found, array, found.Length);
            return array;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; }
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (c is MonoBehaviour mb && activeInHierarchy) mb.Wake();
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public bool CompareTag(string t) => tag == t;

        // OnEnable and OnDisable run on every object of the subtree whose activeInHierarchy changes.
        public void SetActive(bool value)
        {
            if (activeSelf == value || destroyed) return;
            var subtree = transform.Subtree().Select(t => (t.gameObject, t.gameObject.activeInHierarchy)).ToList();
            activeSelf = value;
            foreach (var (go, was) in subtree)
            {
                if (go.activeInHierarchy == was) continue;
                foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
                {
                    if (was) { if (mb.enabled) Host.Call(mb, "OnDisable", null); }
                    else mb.Wake();
                }
                if (was) Host.timers.RemoveAll(t => t.routine != null && t.mb.gameObject == go);
            }
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!Host.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Host.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string t) => gameObject.CompareTag(t);
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) =>
            gameObject.SendMessage(methodName, value, options);

        // The copy made by Instantiate: fields as they are, state of the stand-in's own made anew.
        internal virtual Component CopyTo(GameObject owner)
        {
            var c = (Component)MemberwiseClone();
            c.gameObject = owner;
            return c;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        // Awake once, then OnEnable, when the object is first active in the scene.
        internal void Wake()
        {
            if (!awoken) { awoken = true; Host.Call(this, "Awake", null); }
            if (enabled) Host.Call(this, "OnEnable", null);
        }

        internal override Component CopyTo(GameObject owner)
        {
            var c = (MonoBehaviour)base.CopyTo(owner);
            c.awoken = c.started = false;
            return c;
        }

        public static void print(object message) => Debug.Log(message);

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0f);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Host.timers.Add(new Host.Timer { mb = this, method = methodName, at = Host.now + time, repeat = repeatRate });

        // Runs to the first yield at once, as the engine does.
        public void StartCoroutine(IEnumerator routine) => Host.Resume(new Host.Timer { mb = this, routine = routine });

        public void StopAllCoroutines() => Host.timers.RemoveAll(t => t.mb == this && t.routine != null);

        public void CancelInvoke(string methodName) => Host.timers.RemoveAll(t => t.mb == this && t.method == methodName);
    }

    public class Transform : Component
    {
        Vector3 _position;
        Transform _parent;
        readonly List<Transform> children = new List<Transform>();
        public Quaternion rotation = Quaternion.identity;

        // World positions: moving a transform moves its children with it.
        public Vector3 position
        {
            get => _position;
            set
            {
                var delta = value - _position;
                foreach (var t in Subtree()) t._position = t._position + delta;
            }
        }

        public Transform parent
        {
            get => _parent;
            set
            {
                _parent?.children.Remove(this);
                _parent = value;
                value?.children.Add(this);
            }
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value.x, value.y, value.z); }
        public Vector3 forward => rotation * Vector3.forward;

        public void LookAt(Transform target) => LookAt(target.position);

        public void LookAt(Vector3 worldPosition)
        {
            var d = worldPosition - position;
            if (d.magnitude == 0f) return;
            var yaw = Math.Atan2(d.x, d.z) * 180.0 / Math.PI;
            var pitch = -Math.Asin(d.y / d.magnitude) * 180.0 / Math.PI;
            rotation = Quaternion.Euler((float)pitch, (float)yaw, 0f);
        }

        internal IEnumerable<Transform> Subtree() => new[] { this }.Concat(children.SelectMany(c => c.Subtree()));

        internal bool IsWithin(Transform other) => this == other || (_parent != null && _parent.IsWithin(other));

        internal override Component CopyTo(GameObject owner)
        {
            owner.transform._position = _position;
            owner.transform.rotation = rotation;
            return owner.transform;
        }
    }
}
