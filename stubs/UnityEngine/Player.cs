// Stand-in for the Unity engine: the player loop (the host's part). One Step is one 0.02 s frame:
// pending Start calls, FixedUpdate, Update, due Invoke calls and coroutines, OnGUI, then pending
// Destroy. Messages are found by name on the behaviour's type, whatever their visibility.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Player
    {
        public const float FrameTime = 0.02f;

        private class InvokeCall
        {
            public MonoBehaviour owner;
            public string method;
            public float due;
            public float period;
        }

        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<InvokeCall> invokes = new List<InvokeCall>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<Object> pendingDestroy = new List<Object>();
        private static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();

        internal static int frame;

        internal static float time
        {
            get { return (float)(frame * (double)FrameTime); }
        }

        // Runs one frame.
        public static void Step()
        {
            frame++;
            foreach (MonoBehaviour b in Behaviours())
            {
                if (!b.started && Live(b) && b.isActiveAndEnabled)
                {
                    b.started = true;
                    Call(b, "Start", null, true);
                }
            }
            Message("FixedUpdate");
            // No LateUpdate message is ever sent, whereas Unity calls LateUpdate on every active
            // behaviour after Update.
            Message("Update");
            foreach (InvokeCall call in invokes.ToList())
            {
                if (!invokes.Contains(call) || time + 1e-4f < call.due)
                    continue;
                if (call.period < 0f)
                    invokes.Remove(call);
                else
                    call.due += call.period;
                if (Live(call.owner))
                    Call(call.owner, call.method, null, false);
            }
            foreach (Coroutine co in coroutines.ToList())
            {
                if (!co.done && Ready(co))
                    Advance(co);
            }
            coroutines.RemoveAll(c => c.done);
            // OnGUI runs once per frame here, whereas Unity may call it several times per frame,
            // once for each GUI event.
            Message("OnGUI");
            foreach (Object obj in pendingDestroy.ToList())
            {
                pendingDestroy.Remove(obj);
                DestroyNow(obj);
            }
            Input.EndFrame();
        }

        // Runs frames for the given game time.
        public static void Run(float seconds)
        {
            int count = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < count; i++)
                Step();
        }

        // Destroys every object and clears time, input, prefs and registered resources.
        public static void Reset()
        {
            foreach (GameObject go in objects.ToList())
                Kill(go);
            objects.Clear();
            invokes.Clear();
            coroutines.Clear();
            pendingDestroy.Clear();
            frame = 0;
            Input.Clear();
            PlayerPrefs.file = null;
            PlayerPrefs.DeleteAll();
            Resources.Clear();
            Application.isEditor = false;
            Application.platform = RuntimePlatform.LinuxPlayer;
            Application.productName = "City2017";
            Screen.width = 1920;
            Screen.height = 1080;
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        internal static IEnumerable<Component> AllComponents()
        {
            return objects.Where(o => !o.destroyed).SelectMany(o => o.components).Where(c => !c.destroyed).ToList();
        }

        private static List<MonoBehaviour> Behaviours()
        {
            return AllComponents().OfType<MonoBehaviour>().ToList();
        }

        private static bool Live(Component c)
        {
            return !c.destroyed && c.owner != null && !c.owner.destroyed;
        }

        private static void Message(string name)
        {
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.started && Live(b) && b.isActiveAndEnabled)
                    Call(b, name, null, false);
            }
        }

        private static MethodInfo[] Find(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo[] found))
            {
                var list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name && m.GetParameters().Length <= 1));
                found = list.ToArray();
                methods[(type, name)] = found;
            }
            return found;
        }

        // Calls a message on one behaviour; an IEnumerator result starts as a coroutine when
        // asked. Exceptions are logged, as the engine does. Returns false with no such method.
        internal static bool Call(MonoBehaviour b, string name, object value, bool asCoroutine)
        {
            MethodInfo method = Pick(Find(b.GetType(), name), value);
            if (method == null)
                return false;
            try
            {
                object result = method.Invoke(b, method.GetParameters().Length == 1 ? new[] { value } : null);
                if (asCoroutine && result is IEnumerator routine)
                    StartCoroutine(b, routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            return true;
        }

        private static MethodInfo Pick(MethodInfo[] candidates, object value)
        {
            foreach (MethodInfo m in candidates)
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value)))
                    return m;
            }
            return candidates.FirstOrDefault(m => m.GetParameters().Length == 0);
        }

        // Calls a method by name for StartCoroutine(name); exceptions reach the caller.
        internal static object Invoke(MonoBehaviour b, string name, object value)
        {
            MethodInfo method = Pick(Find(b.GetType(), name), value);
            if (method == null)
                return null;
            try
            {
                return method.Invoke(b, method.GetParameters().Length == 1 ? new[] { value } : null);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        // Awake and OnEnable, for a behaviour whose object is active in the hierarchy.
        internal static void Awaken(MonoBehaviour b)
        {
            if (b.awoken || !b.owner.activeInHierarchy)
                return;
            b.awoken = true;
            Call(b, "Awake", null, false);
            if (b.enabled && !b.destroyed)
                Call(b, "OnEnable", null, false);
        }

        internal static void Activate(GameObject root)
        {
            foreach (MonoBehaviour b in root.GetComponentsInChildren<MonoBehaviour>(true))
                Awaken(b);
        }

        // Runs a change of activation (SetActive, a new parent) and sends OnEnable/OnDisable to
        // the behaviours whose state it changes; those that stop being active lose their
        // coroutines.
        internal static void ChangeActivation(GameObject root, Action change)
        {
            var all = root.GetComponentsInChildren<MonoBehaviour>(true);
            var before = all.Select(b => b.owner.activeInHierarchy).ToArray();
            change();
            for (int i = 0; i < all.Length; i++)
            {
                MonoBehaviour b = all[i];
                bool now = b.owner.activeInHierarchy;
                if (before[i] && !now)
                {
                    StopCoroutines(b, null);
                    if (b.awoken && b.enabled)
                        Call(b, "OnDisable", null, false);
                }
                else if (!before[i] && now)
                {
                    if (!b.awoken)
                        Awaken(b);
                    else if (b.enabled)
                        Call(b, "OnEnable", null, false);
                }
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float period)
        {
            invokes.Add(new InvokeCall { owner = owner, method = method, due = time + delay, period = period });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => ReferenceEquals(i.owner, owner) && i.method == method);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.owner.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Coroutine routine)
        {
            foreach (Coroutine co in coroutines)
            {
                if (ReferenceEquals(co.owner, owner) && (routine == null || co == routine))
                    co.done = true;
            }
        }

        private static bool Ready(Coroutine co)
        {
            switch (co.waitingOn)
            {
                case Coroutine inner:
                    return inner.done;
                case CustomYieldInstruction custom:
                    return !custom.keepWaiting;
                case AsyncOperation operation:
                    return operation.isDone;
                case WaitForSeconds _:
                    return time + 1e-4f >= co.resumeAt;
                // Any other yielded value, WaitForEndOfFrame and WaitForFixedUpdate among them,
                // resumes on the next frame here, whereas Unity resumes those at the end of the
                // same frame or at the next physics step.
                default:
                    return frame >= co.resumeFrame;
            }
        }

        // Runs a coroutine to its next yield and records what it waits for.
        private static void Advance(Coroutine co)
        {
            bool more;
            try
            {
                more = co.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more)
            {
                co.done = true;
                return;
            }
            object current = co.routine.Current;
            co.waitingOn = current;
            co.resumeFrame = frame + 1;
            if (current is WaitForSeconds wait)
                co.resumeAt = time + wait.seconds;
            else if (current is IEnumerator nested && !(current is CustomYieldInstruction))
                co.waitingOn = StartCoroutine(co.owner, nested);
        }

        internal static void ScheduleDestroy(Object obj)
        {
            pendingDestroy.Add(obj);
        }

        // Destroys at once: OnDisable and OnDestroy on the behaviours, a GameObject takes its
        // children and components with it.
        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
                return;
            if (obj is GameObject go)
            {
                foreach (MonoBehaviour b in go.GetComponentsInChildren<MonoBehaviour>(true))
                {
                    if (b.awoken && b.enabled && b.owner.activeInHierarchy)
                        Call(b, "OnDisable", null, false);
                    if (b.awoken)
                        Call(b, "OnDestroy", null, false);
                }
                go.transform.Attach(null);
                Kill(go);
            }
            else if (obj is Component c && !(obj is Transform))
            {
                if (c is MonoBehaviour b && b.awoken)
                {
                    if (b.enabled && b.owner.activeInHierarchy)
                        Call(b, "OnDisable", null, false);
                    Call(b, "OnDestroy", null, false);
                }
                c.owner.components.Remove(c);
                Forget(c);
            }
            else if (!(obj is Transform))
            {
                obj.destroyed = true;
            }
        }

        private static void Kill(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToList())
                Kill(child.gameObject);
            foreach (Component c in go.components)
                Forget(c);
            go.destroyed = true;
            objects.Remove(go);
        }

        private static void Forget(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour b)
            {
                invokes.RemoveAll(i => ReferenceEquals(i.owner, b));
                StopCoroutines(b, null);
            }
        }
    }
}
