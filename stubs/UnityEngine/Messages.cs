// Stand-in for the engine's script messaging: finds message methods by name and runs Awake/OnEnable/OnDisable/OnDestroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

        // Parameterless message method (most-derived declaration wins).
        internal static MethodInfo Find(Type type, string name)
        {
            MethodInfo m;
            lock (cache)
            {
                if (cache.TryGetValue((type, name), out m)) return m;
                m = FindMethod(type, name, null, false);
                if (m != null && m.GetParameters().Length != 0) m = null;
                cache[(type, name)] = m;
            }
            return m;
        }

        // A method named `name` taking no parameter, or one parameter fitting `arg`.
        internal static MethodInfo FindMethod(Type type, string name, object arg, bool hasArg)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                MethodInfo none = null, one = null;
                foreach (MethodInfo m in t.GetMethods(Flags))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 0) none = m;
                    else if (ps.Length == 1 && Fits(ps[0].ParameterType, arg)) one = m;
                }
                if (hasArg && one != null) return one;
                if (none != null) return none;
                if (one != null) return one;
            }
            return null;
        }

        static bool Fits(Type p, object arg)
        {
            if (arg == null) return !p.IsValueType || Nullable.GetUnderlyingType(p) != null;
            return p.IsInstanceOfType(arg);
        }

        internal static void LogException(Exception ex)
        {
            Debug.LogError("Exception: " + ex);
        }

        // Calls m on target; coroutine methods are started as coroutines. Exceptions are logged.
        internal static object Call(Object target, MethodInfo m, object arg)
        {
            try
            {
                object[] args = m.GetParameters().Length == 1 ? new[] { arg } : null;
                object r = m.Invoke(target, args);
                if (r is IEnumerator && target is MonoBehaviour && typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
                    ((MonoBehaviour)target).StartCoroutine((IEnumerator)r);
                return r;
            }
            catch (TargetInvocationException ex) { LogException(ex.InnerException ?? ex); }
            catch (Exception ex) { LogException(ex); }
            return null;
        }

        // Runs a lifecycle message (Awake, Start, Update, ...) on a behaviour.
        internal static void Run(Behaviour b, string message)
        {
            MethodInfo m = Find(b.GetType(), message);
            if (m != null) Call(b, m, null);
        }

        internal static bool Has(Behaviour b, string message) { return Find(b.GetType(), message) != null; }

        internal static bool SendMessage(GameObject go, string name, object value, bool hasArg, SendMessageOptions options)
        {
            bool any = false;
            if (go == null || string.IsNullOrEmpty(name)) return false;
            // As in Unity, messages are not sent to inactive objects.
            if (go.activeInHierarchy)
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour) || c.destroyed) continue;
                MethodInfo m = FindMethod(c.GetType(), name, value, hasArg);
                if (m == null) continue;
                any = true;
                Call(c, m, value);
            }
            if (!any && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + name + " has no receiver!");
            return any;
        }
    }

    internal static class Lifecycle
    {
        static readonly List<Behaviour> pending = new List<Behaviour>();
        static readonly HashSet<object> pendingSet = new HashSet<object>(ReferenceEqualityComparer.Instance);
        internal static int suspend;

        internal static void Clear() { pending.Clear(); pendingSet.Clear(); suspend = 0; }

        internal static void BeginSuspend() { suspend++; }

        internal static void EndSuspend()
        {
            if (--suspend > 0) return;
            suspend = 0;
            while (pending.Count > 0)
            {
                Behaviour[] list = pending.ToArray();
                pending.Clear();
                pendingSet.Clear();
                foreach (Behaviour b in list) if (!b.destroyed && b.go != null && b.go.activeInHierarchy) Activate(b);
            }
        }

        // The component's object is (now) active in the hierarchy: Awake once, then OnEnable if enabled.
        internal static void Activate(Component c)
        {
            Behaviour b = c as Behaviour;
            if (b == null || b.destroyed || b.go == null || b.go.isAsset) return;
            if (suspend > 0) { if (pendingSet.Add(b)) pending.Add(b); return; }
            if (!b.awoken)
            {
                b.awoken = true;
                Messages.Run(b, "Awake");
                if (b.destroyed || !b.go.activeInHierarchy) return;
            }
            if (b.isEnabled && !b.onEnabled)
            {
                b.onEnabled = true;
                Messages.Run(b, "OnEnable");
            }
        }

        internal static void Deactivate(Behaviour b, bool objectDeactivated)
        {
            if (objectDeactivated && b is MonoBehaviour) Scheduler.StopAll((MonoBehaviour)b);
            if (!b.onEnabled) return;
            b.onEnabled = false;
            Messages.Run(b, "OnDisable");
        }

        // go's activeInHierarchy changed to `active`: message it and the active part of its subtree.
        internal static void Propagate(GameObject go, bool active)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c.destroyed || !(c is Behaviour)) continue;
                if (active) { if (go.activeInHierarchy) Activate(c); }
                else Deactivate((Behaviour)c, true);
            }
            foreach (Transform ch in go.transform.children.ToArray())
                if (ch.go.active && !ch.go.destroyed) Propagate(ch.go, active);
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            GameObject go = obj as GameObject;
            if (go != null) { DestroyObject(go); return; }
            Component c = obj as Component;
            if (c == null) { obj.destroyed = true; return; }
            if (c is Transform) { Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead."); return; }
            if (c.go != null && c.go.isAsset && !Cloner.CreatingAsset) { Debug.LogError("Destroying assets is not permitted."); return; }
            Behaviour b = c as Behaviour;
            if (b != null)
            {
                Deactivate(b, true);
                if (b.awoken) Messages.Run(b, "OnDestroy");
            }
            c.destroyed = true;
            if (c.go != null) c.go.components.Remove(c);
        }

        static void DestroyObject(GameObject go)
        {
            if (go.isAsset && !Cloner.CreatingAsset) { Debug.LogError("Destroying assets is not permitted."); return; }
            List<GameObject> all = Player.Subtree(go);
            foreach (GameObject g in all)
                foreach (Component c in g.components.ToArray())
                    if (c is Behaviour) Deactivate((Behaviour)c, true);
            foreach (GameObject g in all)
                foreach (Component c in g.components.ToArray())
                {
                    Behaviour b = c as Behaviour;
                    if (b != null && b.awoken && !b.destroyed) Messages.Run(b, "OnDestroy");
                }
            if (go.destroyed) return;
            Transform p = go.transform.parentT;
            if (p != null) { p.children.Remove(go.transform); go.transform.parentT = null; }
            foreach (GameObject g in all) g.MarkDestroyed();
        }
    }
}
