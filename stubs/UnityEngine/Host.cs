// Stand-in for Unity's engine: the player loop, scene bookkeeping, messages, coroutines, the event system and physics reports.
// `Host` itself is not Unity: it is the stand-in's own driver, used by the example and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal MonoBehaviour owner;
        internal bool isInvoke, done, byTime;
        internal double resumeTime;
        internal int resumeFrame;
        internal Coroutine waitFor;
    }

    public static class Host
    {
        internal static readonly List<GameObject> Scene = new List<GameObject>();
        static readonly List<MonoBehaviour> live = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static bool loading;
        static int building;

        /// <summary>Every Debug line since the last Reset.</summary>
        public static readonly List<string> Log = new List<string>();

        public static IEnumerable<GameObject> Objects => Scene.ToList();

        public static string PathOf(GameObject go) =>
            go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;

        public static void BeginScene() => loading = true;

        public static void Wake()
        {
            loading = false;
            foreach (var go in Scene.ToList())
                foreach (var c in go.components.ToList())
                    SyncOne(c);
        }

        public static void Prefab(GameObject go)
        {
            foreach (var g in Tree(go))
            {
                g.isAsset = true;
                Scene.Remove(g);
            }
        }

        public static void Frame()
        {
            // Each frame advances time by exactly 1/30 s, so 30 frames make one second; in Unity
            // the frame time follows the real frame rate.
            Time.Advance(1f / 30f);
            Input.BeginFrame();
            var starting = pendingStart.ToList();
            pendingStart.Clear();
            foreach (var b in starting)
            {
                if (!b.live || b.started)
                    continue;
                b.started = true;
                if (Send(b, "Start") is IEnumerator e)
                    b.StartCoroutine(e);
            }
            // Only Update is sent each frame in this stub. Unity's player loop also calls
            // FixedUpdate and LateUpdate, which behaviours here never receive.
            foreach (var b in live.ToList())
                if (b.live && b.started)
                    Send(b, "Update");
            foreach (var c in routines.ToList())
                if (!c.done && (c.waitFor != null ? c.waitFor.done : c.byTime ? Time.timeAsDouble >= c.resumeTime - 1e-6 : Time.frameCount >= c.resumeFrame))
                    Step(c);
            Input.EndFrame();
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds * 30); i > 0; i--)
                Frame();
        }

        public static void PressKey(KeyCode key) => Input.Press(key);

        public static void Click(GameObject go)
        {
            if (go == null || !go.activeInHierarchy)
                return;
            var data = new PointerEventData { button = PointerEventData.InputButton.Left };
            // Click sends pointer-down and pointer-click only to the object itself, with no
            // raycast and no pointer-up. Unity's event system raycasts to find the target and
            // sends pointer-up before the click.
            foreach (var h in go.components.OfType<IPointerDownHandler>().ToList())
                if (Enabled(h))
                    h.OnPointerDown(data);
            foreach (var h in go.components.OfType<IPointerClickHandler>().ToList())
                if (Enabled(h))
                    h.OnPointerClick(data);
        }

        static bool Enabled(object handler) => !(handler is Behaviour b) || b.isActiveAndEnabled;

        public static void Touch(Collider2D a, Collider2D b)
        {
            if (!a.isActiveAndEnabled || !b.isActiveAndEnabled)
                return;
            // Contacts are reported whether or not a Rigidbody2D is involved and whatever the
            // layers are. Unity only reports contacts that involve a Rigidbody2D and whose layers
            // collide in the collision matrix.
            bool trigger = a.isTrigger || b.isTrigger;
            Report(a, b, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger);
            Report(b, a, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger);
        }

        public static void Leave(Collider2D a, Collider2D b)
        {
            // Only trigger exits are reported; Unity also sends OnCollisionExit2D when a collision
            // contact ends.
            if (!a.isTrigger && !b.isTrigger)
                return;
            Report(a, b, "OnTriggerExit2D", true);
            Report(b, a, "OnTriggerExit2D", true);
        }

        static void Report(Collider2D self, Collider2D other, string message, bool trigger)
        {
            var targets = new List<GameObject> { self.gameObject };
            var rb = self.attachedRigidbody;
            if (rb != null && rb.gameObject != self.gameObject)
                targets.Add(rb.gameObject);
            object arg = trigger ? other : new Collision2D(other);
            foreach (var go in targets)
                foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
                    if (go.activeInHierarchy)
                        Send(b, message, arg);
        }

        public static void Reset()
        {
            foreach (var go in Scene.Where(g => g.transform.parent == null).ToList())
                Destroy(go);
            Scene.Clear();
            live.Clear();
            pendingStart.Clear();
            routines.Clear();
            loading = false;
            Time.Reset();
            Input.Reset();
            Log.Clear();
        }

        // ---- engine internals ----

        internal static IEnumerable<GameObject> Tree(GameObject go) =>
            new[] { go }.Concat(go.transform.children.ToList().SelectMany(c => Tree(c.gameObject)));

        internal static void Register(GameObject go) => Scene.Add(go);

        internal static void Sync(GameObject go)
        {
            foreach (var g in Tree(go).ToList())
                foreach (var c in g.components.ToList())
                    SyncOne(c);
        }

        internal static void SyncOne(Component c)
        {
            if (!(c is MonoBehaviour b) || loading || building > 0 || b.gameObject.isAsset || b.destroyed)
                return;
            if (!b.gameObject.activeInHierarchy)
            {
                SetLive(b, false);
                StopCoroutines(b, null);
                return;
            }
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
                if (!b.gameObject.activeInHierarchy || b.destroyed)
                    return;
            }
            SetLive(b, b.enabled);
        }

        static void SetLive(MonoBehaviour b, bool value)
        {
            if (b.live == value)
                return;
            b.live = value;
            if (value)
            {
                live.Add(b);
                if (!b.started)
                    pendingStart.Add(b);
                Send(b, "OnEnable");
            }
            else
            {
                live.Remove(b);
                Send(b, "OnDisable");
            }
        }

        internal static object Send(MonoBehaviour b, string name, params object[] args)
        {
            var key = (b.GetType(), name, args.Length);
            if (!methods.TryGetValue(key, out var m))
            {
                for (var t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
                methods[key] = m;
            }
            try
            {
                return m?.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static void Destroy(Object obj)
        {
            if (obj == null)
                return;
            var gos = obj is GameObject go ? Tree(go).ToList() : new List<GameObject>();
            var comps = obj is Component c ? new List<Component> { c } : gos.SelectMany(g => g.components).ToList();
            foreach (var g in gos)
                Scene.Remove(g);
            foreach (var b in comps.OfType<MonoBehaviour>())
            {
                SetLive(b, false);
                StopCoroutines(b, null);
                StopCoroutines(b, null, true);
                if (b.awoken)
                    Send(b, "OnDestroy");
            }
            foreach (var x in comps)
                x.destroyed = true;
            foreach (var g in gos)
                g.destroyed = true;
            if (obj is GameObject root)
                root.transform.parent?.children.Remove(root.transform);
            else if (obj is Component comp)
                comp.gameObject.components.Remove(comp);
            obj.destroyed = true;
        }

        internal static GameObject Clone(GameObject original, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            building++;
            var root = Copy(original, parent, map);
            foreach (var pair in map.Where(p => p.Key is Component).ToList())
                CopyFields(pair.Key, pair.Value, map);
            building--;
            root.name = original.name + "(Clone)";
            if (!loading)
                Sync(root);
            return root;
        }

        static GameObject Copy(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var dst = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            dst.SetActive(src.activeSelf);
            map[src] = dst;
            map[src.transform] = dst.transform;
            dst.transform.position = src.transform.position;
            dst.transform.rotation = src.transform.rotation;
            dst.transform.localScale = src.transform.localScale;
            dst.transform.SetParent(parent, false);
            foreach (var c in src.components.Where(c => !(c is Transform)))
            {
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                dst.Attach(n);
                map[c] = n;
            }
            foreach (var child in src.transform.children.ToList())
                Copy(child.gameObject, dst.transform, map);
            return dst;
        }

        static void CopyFields(Object src, Object dst, Dictionary<Object, Object> map)
        {
            if (src is Behaviour sb)
                ((Behaviour)dst).enabled = sb.enabled;
            for (var t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || !(f.IsPublic || f.IsDefined(typeof(SerializeField))))
                        continue;
                    var v = f.GetValue(src);
                    if (v is Object o && map.TryGetValue(o, out var m))
                        v = m;
                    else if (v is Object[] arr)
                    {
                        var copy = (Object[])arr.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy[i] != null && map.TryGetValue(copy[i], out var mi))
                                copy[i] = mi;
                        v = copy;
                    }
                    // Values that are not Unity objects, such as lists or class instances, are
                    // shared with the original by reference. Unity's Instantiate gives the copy
                    // its own deserialized instances.
                    f.SetValue(dst, v);
                }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, bool isInvoke = false)
        {
            if (!isInvoke && !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, isInvoke = isInvoke };
            c.stack.Push(routine);
            routines.Add(c);
            Step(c);
            return c;
        }

        internal static void After(float seconds, Action action, MonoBehaviour owner = null) =>
            StartCoroutine(owner, Delay(seconds, action), true);

        static IEnumerator Delay(float seconds, Action action)
        {
            yield return new WaitForSeconds(seconds);
            action();
        }

        internal static void StopCoroutines(MonoBehaviour owner, Coroutine routine, bool invokes = false)
        {
            foreach (var c in routines.Where(c => ReferenceEquals(c.owner, owner) && c.isInvoke == invokes && (routine == null || c == routine)).ToList())
                End(c);
        }

        static void End(Coroutine c)
        {
            c.done = true;
            routines.Remove(c);
        }

        static void Step(Coroutine c)
        {
            while (true)
            {
                var top = c.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    End(c);
                    return;
                }
                if (c.done)
                    return;
                c.waitFor = null;
                c.byTime = false;
                c.resumeFrame = Time.frameCount + 1;
                if (!moved)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0)
                        End(c);
                    return;
                }
                switch (top.Current)
                {
                    case IEnumerator nested:
                        c.stack.Push(nested);
                        continue;
                    case Coroutine other:
                        c.waitFor = other;
                        return;
                    case WaitForSeconds w:
                        c.byTime = true;
                        c.resumeTime = Time.timeAsDouble + w.seconds;
                        return;
                    default:
                        return;
                }
            }
        }
    }
}
