// Part of the Unity engine stand-in (not Unity's code): the scene, Unity's messages found by reflection,
// the frame loop, coroutines and destruction at the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Runtime
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static bool creatingAssets;
        internal static bool deferAwake;
        static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<KeyValuePair<float, Object>> timedDestroy = new List<KeyValuePair<float, Object>>();
        static readonly List<Coroutine> running = new List<Coroutine>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        internal static void Clear()
        {
            foreach (var go in AllSceneObjects(true)) MarkDestroyed(go);
            roots.Clear(); pendingStart.Clear(); destroyQueue.Clear(); timedDestroy.Clear(); running.Clear();
            creatingAssets = false; deferAwake = false;
        }

        // ---- searches ----
        internal static List<GameObject> AllSceneObjects(bool includeInactive)
        {
            var list = new List<GameObject>();
            foreach (var r in roots.ToArray()) Collect(r, list, includeInactive);
            return list;
        }
        static void Collect(GameObject go, List<GameObject> list, bool includeInactive)
        {
            if (go.destroyed || (!includeInactive && !go.activeSelf)) return;
            list.Add(go);
            foreach (var c in go.transform.children.ToArray()) Collect(c.gameObject, list, includeInactive);
        }
        internal static List<Object> FindAll(Type type, bool includeInactive)
        {
            var list = new List<Object>();
            foreach (var go in AllSceneObjects(includeInactive))
            {
                if (type.IsInstanceOfType(go)) list.Add(go);
                foreach (var c in go.components) if (!c.destroyed && type.IsInstanceOfType(c)) list.Add(c);
            }
            return list;
        }
        static List<T> LiveComponents<T>() where T : Component
        {
            var list = new List<T>();
            foreach (var go in AllSceneObjects(false))
                foreach (var c in go.components) if (c is T t && !c.destroyed) list.Add(t);
            return list;
        }

        // ---- messages ----
        internal static MethodInfo FindMethod(Type type, string name, int args)
        {
            var key = (type, name, args);
            if (methods.TryGetValue(key, out var m)) return m;
            for (var t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
                foreach (var mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && mi.GetParameters().Length == args && !mi.IsGenericMethodDefinition) { m = mi; break; }
            methods[key] = m;
            return m;
        }

        internal static bool Invoke(MonoBehaviour mb, string name, object arg, bool allowArg)
        {
            var m = allowArg ? FindMethod(mb.GetType(), name, 1) : null;
            object[] args = null;
            if (m != null && (arg == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(arg))) args = new[] { arg };
            else m = FindMethod(mb.GetType(), name, 0);
            if (m == null) return false;
            try
            {
                var r = m.Invoke(mb, args);
                if (r is IEnumerator e && mb.owner != null && mb.owner.IsLive) StartCoroutine(mb, e);
            }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException ?? ex); }
            catch (Exception ex) { Debug.LogException(ex); }
            return true;
        }

        internal static void InvokeAsset(Object o, string name)
        {
            for (var t = o.GetType(); t != null && t != typeof(ScriptableObject); t = t.BaseType)
            {
                var m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m == null) continue;
                try { m.Invoke(o, null); } catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException ?? ex); }
                return;
            }
        }

        internal static void Awaken(Component c)
        {
            if (!(c is Behaviour b) || b.awoken) return;
            b.awoken = true;
            if (!(c is MonoBehaviour mb)) return;
            Invoke(mb, "Awake", null, false);
            if (mb.destroyed || !mb.owner.IsLive) return;
            if (mb.enabled) Invoke(mb, "OnEnable", null, false);
            pendingStart.Add(mb);
        }

        internal static void Activated(GameObject go)
        {
            if (deferAwake) return;
            foreach (var o in AllUnder(go))
                foreach (var c in o.components.ToArray())
                {
                    if (c.destroyed || !(c is Behaviour b)) continue;
                    if (!b.awoken) Awaken(c);
                    else if (b.enabled && c is MonoBehaviour mb) Invoke(mb, "OnEnable", null, false);
                }
        }

        internal static void Deactivated(GameObject go)
        {
            foreach (var o in AllUnder(go))
                foreach (var c in o.components.ToArray())
                    if (c is MonoBehaviour mb && !mb.destroyed && mb.awoken)
                    {
                        mb.StopAllCoroutines();
                        if (mb.enabled) Invoke(mb, "OnDisable", null, false);
                    }
        }

        // The object itself, whatever its own active state, and its active children below it.
        static List<GameObject> AllUnder(GameObject go)
        {
            var list = new List<GameObject> { go };
            foreach (var c in go.transform.children.ToArray()) Collect(c.gameObject, list, false);
            return list;
        }

        internal static void AwakenTree(GameObject go)
        {
            if (go.IsLive) Activated(go);
        }

        internal static void AwakenAll()
        {
            foreach (var r in roots.ToArray()) AwakenTree(r);
        }

        // ---- destruction ----
        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (t > 0f) timedDestroy.Add(new KeyValuePair<float, Object>(Time.time + t, obj));
            else if (!destroyQueue.Contains(obj)) destroyQueue.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                var all = new List<GameObject>();
                Collect(go, all, true);
                if (go.IsLive) Deactivated(go);
                foreach (var o in all)
                    foreach (var c in o.components.ToArray())
                        if (c is MonoBehaviour mb && mb.awoken) Invoke(mb, "OnDestroy", null, false);
                go.transform.DetachForDestroy();
                foreach (var o in all) MarkDestroyed(o);
            }
            else if (obj is Component c)
            {
                if (c is Transform) { Debug.LogError("Destroying the transform component is not permitted."); return; }
                if (c is MonoBehaviour mb)
                {
                    mb.StopAllCoroutines();
                    if (mb.awoken && mb.enabled && mb.owner.IsLive) Invoke(mb, "OnDisable", null, false);
                    if (mb.awoken) Invoke(mb, "OnDestroy", null, false);
                }
                c.owner.components.Remove(c);
                c.destroyed = true;
            }
            else obj.destroyed = true;
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (var c in go.components)
            {
                c.destroyed = true;
                if (c is MonoBehaviour mb) foreach (var co in mb.coroutines.ToArray()) co.Stop();
            }
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine(owner, routine);
            owner.coroutines.Add(co);
            running.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            while (!co.finished)
            {
                var top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); co.Stop(); return; }
                if (co.finished) return;
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { co.Stop(); return; }
                    continue;
                }
                var cur = top.Current;
                if (cur is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.wait = cur;
                co.yieldFrame = Time.frameCount;
                if (cur is WaitForSeconds ws) co.resumeAt = Time.time + ws.seconds;
                else if (cur is WaitForSecondsRealtime wr) co.resumeAt = Time.realtimeSinceStartup + wr.waitTime;
                return;
            }
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            var w = co.wait;
            if (w is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (w is WaitForSeconds) return Time.time >= co.resumeAt;
            if (w is WaitForSecondsRealtime) return Time.realtimeSinceStartup >= co.resumeAt;
            if (w is Coroutine other) return other.finished;
            return Time.frameCount > co.yieldFrame;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var co in running.ToArray())
                if (!co.finished && Ready(co, endOfFrame)) Step(co);
            running.RemoveAll(c => c.finished);
        }

        // ---- the frame ----
        internal static void Frame(float dt)
        {
            Time.Advance(dt);
            for (int i = timedDestroy.Count - 1; i >= 0; i--)
                if (timedDestroy[i].Key <= Time.time) { ScheduleDestroy(timedDestroy[i].Value, 0f); timedDestroy.RemoveAt(i); }

            foreach (var mb in pendingStart.ToArray())
                if (mb.destroyed) pendingStart.Remove(mb);
                else if (mb.enabled && mb.owner.IsLive && !mb.started) { mb.started = true; pendingStart.Remove(mb); Invoke(mb, "Start", null, false); }

            var live = LiveComponents<Behaviour>();
            // FixedUpdate runs exactly once per frame here, just before Update and on the same
            // list. Unity runs it on a fixed time step, so it can run zero, one or several times
            // in a frame depending on deltaTime.
            Each(live, "FixedUpdate");
            Each(live, "Update");
            RunCoroutines(false);
            foreach (var b in live)
                if (!(b is MonoBehaviour) && b.enabled && !b.destroyed && b.owner.IsLive)
                {
                    try { b.EngineUpdate(); } catch (Exception ex) { Debug.LogException(ex); }
                }
            Each(live, "LateUpdate");
            IMGUIInput.BeginFrame();
            // OnGUI is sent once per frame here, between BeginFrame and EndFrame of the input.
            // Unity calls it once for each GUI event, so it often runs several times in one frame.
            Each(live, "OnGUI");
            IMGUIInput.EndFrame();
            RunCoroutines(true);
            FlushDestroyed();
        }

        internal static void FlushDestroyed()
        {
            while (destroyQueue.Count > 0)
            {
                var batch = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (var o in batch) DestroyNow(o);
            }
        }

        static void Each(List<Behaviour> live, string message)
        {
            foreach (var b in live)
                if (b is MonoBehaviour mb && mb.started && mb.enabled && !mb.destroyed && mb.owner.IsLive && FindMethod(mb.GetType(), message, 0) != null)
                    Invoke(mb, message, null, false);
        }

        internal static void SendToAll(string message, object arg)
        {
            foreach (var mb in LiveComponents<MonoBehaviour>())
                if (mb.awoken && !mb.destroyed) Invoke(mb, message, arg, true);
        }
    }
}
