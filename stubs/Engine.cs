// Stand-in for the Unity engine's player loop, not Unity itself. Engine.Step runs frames over the
// scene that the example or a test built in code; Engine.Prefab makes an asset that runs nothing.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        const float FixedStep = 0.02f;
        const double Slack = 1e-6;
        // Unscaled seconds a frame.
        const double FrameTime = 0.02;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<GameObject> doomed = new List<GameObject>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static double now, fixedDue;
        static int frame;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double due;
            public int frame;
            public bool endOfFrame;
        }

        public static GameObject Prefab(string name) => new GameObject(name) { asset = true };

        // Empties the scene and sets time, input and the engine's records back to their start.
        public static void Reset()
        {
            objects.Clear();
            routines.Clear();
            doomed.Clear();
            touching.Clear();
            now = fixedDue = frame = 0;
            Time.time = Time.deltaTime = 0;
            Time.timeScale = 1;
            Input.Clear();
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
            Application.quitRequested = false;
            SceneManagement.SceneManager.requestedScene = -1;
            UI.Button.selected = null;
        }

        public static void Step(double seconds)
        {
            for (double run = 0; run < seconds - Slack; run += FrameTime) Frame();
        }

        static void Frame()
        {
            frame++;
            double delta = FrameTime * Time.timeScale;
            now += delta;
            Time.time = (float)now;
            for (fixedDue += delta; fixedDue >= FixedStep - Slack; fixedDue -= FixedStep)
            {
                Time.deltaTime = FixedStep;
                Send("FixedUpdate");
                PhysicsStep();
            }
            Time.deltaTime = (float)delta;
            Send("Update");
            foreach (var agent in Live<AI.NavMeshAgent>()) agent.Move(Time.deltaTime);
            Resume(false);
            Send("LateUpdate");
            Resume(true);
            while (doomed.Count > 0) Remove(doomed[0]);
        }

        internal static List<T> Live<T>() where T : Component =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>())
                .Where(c => c is not Behaviour b || b.enabled).ToList();

        static void Send(string message)
        {
            foreach (var behaviour in Live<MonoBehaviour>())
            {
                if (!behaviour.isActiveAndEnabled) continue;
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
                Call(behaviour, message);
            }
        }

        static void SendTo(GameObject target, string message, object argument)
        {
            // Only enabled behaviours get these messages here; Unity sends trigger and collision
            // messages to disabled MonoBehaviours as well.
            foreach (var behaviour in target.components.OfType<MonoBehaviour>().ToList())
                if (behaviour.isActiveAndEnabled) Call(behaviour, message, argument);
        }

        // Message methods are found by name, private ones too.
        static void Call(MonoBehaviour behaviour, string message, params object[] arguments) =>
            behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, arguments.Length == 0 ? null : arguments, null);

        internal static void Awake(Component component)
        {
            if (component is not MonoBehaviour behaviour || behaviour.awoken) return;
            behaviour.awoken = true;
            Call(behaviour, "Awake");
        }

        internal static void AwakeTree(GameObject root)
        {
            foreach (var component in root.components.ToList()) Awake(component);
            foreach (var child in root.transform.children.ToList())
                if (child.gameObject.activeInHierarchy) AwakeTree(child.gameObject);
        }

        static void PhysicsStep()
        {
            // Bodies move only by their velocity, with no gravity, drag or push-back when
            // colliders meet, unlike Unity's Rigidbody.
            foreach (var body in Live<Rigidbody>()) body.transform.position += body.velocity * FixedStep;
            var colliders = Live<Collider>();
            var overlaps = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    bool trigger = a.isTrigger || b.isTrigger;
                    // Every collider acts as a sphere of its radius about its object's position,
                    // whatever shape Unity would give it.
                    if (Vector3.Distance(a.transform.position, b.transform.position) >= a.radius + b.radius ||
                        !trigger && a.GetComponent<Rigidbody>() == null && b.GetComponent<Rigidbody>() == null) continue;
                    overlaps.Add((a, b));
                    if (trigger)
                    {
                        string message = touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
                        SendTo(a.gameObject, message, b);
                        SendTo(b.gameObject, message, a);
                    }
                    else if (!touching.Contains((a, b)))
                    {
                        SendTo(a.gameObject, "OnCollisionEnter", new Collision(b.gameObject));
                        SendTo(b.gameObject, "OnCollisionEnter", new Collision(a.gameObject));
                    }
                }
            }
            foreach (var (a, b) in touching.Where(pair => !overlaps.Contains(pair) && (pair.Item1.isTrigger || pair.Item2.isTrigger)))
            {
                SendTo(a.gameObject, "OnTriggerExit", b);
                SendTo(b.gameObject, "OnTriggerExit", a);
            }
            touching = overlaps;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body) =>
            Advance(new Routine { owner = owner, body = body });

        static void Advance(Routine routine)
        {
            if (!routine.body.MoveNext()) return;
            routine.frame = frame;
            routine.endOfFrame = routine.body.Current is WaitForEndOfFrame;
            routine.due = now + (routine.body.Current is WaitForSeconds wait ? wait.seconds : 0);
            routines.Add(routine);
        }

        // A coroutine stops with its object; the others go on from where they waited.
        static void Resume(bool endOfFrame)
        {
            foreach (var routine in routines.ToList())
            {
                if (routine.owner == null || !routine.owner.gameObject.activeInHierarchy) routines.Remove(routine);
                else if (routine.endOfFrame == endOfFrame && (endOfFrame || routine.frame < frame && now >= routine.due - Slack))
                {
                    routines.Remove(routine);
                    Advance(routine);
                }
            }
        }

        internal static void Destroy(GameObject target)
        {
            if (!doomed.Contains(target)) doomed.Add(target);
        }

        static void Remove(GameObject root)
        {
            doomed.Remove(root);
            if (root.destroyed) return;
            var tree = Tree(root).ToList();
            foreach (var behaviour in tree.SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.awoken).ToList())
                Call(behaviour, "OnDestroy");
            root.transform.parent = null;
            foreach (var gone in tree)
            {
                gone.destroyed = true;
                objects.Remove(gone);
            }
        }

        static IEnumerable<GameObject> Tree(GameObject root) =>
            root.transform.children.SelectMany(child => Tree(child.gameObject)).Prepend(root);

        // Clones the whole hierarchy with its components' fields; a field that points into the
        // original's hierarchy points into the clone's.
        internal static GameObject Clone(GameObject original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            var map = new Dictionary<Object, Object>();
            var copy = Copy(original, map);
            foreach (var component in map.Values.OfType<Component>()) Remap(component, map);
            copy.transform.SetParent(parent, false);
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            if (copy.activeInHierarchy) AwakeTree(copy);
            return copy;
        }

        static GameObject Copy(GameObject original, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag, layer = original.layer, activeSelf = original.activeSelf };
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (var component in original.components.Skip(1))
            {
                // Every field is copied, private ones too, where Unity's Instantiate copies only
                // serialized fields.
                var clone = (Component)component.ShallowCopy();
                clone.gameObject = copy;
                if (clone is MonoBehaviour behaviour) behaviour.awoken = behaviour.started = false;
                copy.components.Add(clone);
                map[component] = clone;
            }
            foreach (var child in original.transform.children) Copy(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        static void Remap(Component component, Dictionary<Object, Object> map)
        {
            const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var type = component.GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (var field in type.GetFields(Fields))
                {
                    object value = field.GetValue(component);
                    if (value is Object reference && map.TryGetValue(reference, out var mapped)) field.SetValue(component, mapped);
                    if (value is not Object[] array) continue;
                    var remapped = (Object[])array.Clone();
                    for (int i = 0; i < remapped.Length; i++)
                        if (remapped[i] is Object element && map.TryGetValue(element, out var mappedElement)) remapped[i] = mappedElement;
                    field.SetValue(component, remapped);
                }
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale = 1;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class WaitForEndOfFrame
    {
    }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<string> buttons = new HashSet<string>();

        /// <summary>
        /// Values come back exactly as set, with no sensitivity or smoothing, and a name never set
        /// reads as 0 or false, where Unity throws for an axis or button not defined in its input
        /// settings.
        /// </summary>
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
        public static bool GetButton(string buttonName) => buttons.Contains(buttonName);

        // Stand-in setters: the example and the tests play the device.
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        public static void SetButton(string buttonName, bool held)
        {
            if (held) buttons.Add(buttonName);
            else buttons.Remove(buttonName);
        }

        internal static void Clear()
        {
            axes.Clear();
            buttons.Clear();
        }
    }
}
