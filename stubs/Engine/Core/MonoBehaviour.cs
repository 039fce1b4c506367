// Stand-in for UnityEngine.MonoBehaviour: its life (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy) and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Headless;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        internal bool enableCalled;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!Alive(owner) || !owner.Live || !owner.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + (Alive(owner) ? name : "") + "' is inactive!");
                return null;
            }
            var coroutine = new Coroutine(this, routine);
            HeadlessPlayer.coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            HeadlessPlayer.coroutines.ForEach(c => c.done |= c.owner == this && c.routine == routine);
        }

        public void StopAllCoroutines()
        {
            HeadlessPlayer.coroutines.ForEach(c => c.done |= ReferenceEquals(c.owner, this));
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        private object waitingFor;
        private float resumeTime;
        private int stepFrame;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
            stack.Push(routine);
        }

        // Runs the routine (and the routines it yields) up to its next wait.
        internal void Step()
        {
            stepFrame = Time.frameCount;
            while (!done)
            {
                var top = stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    done = true;
                    return;
                }
                if (!more)
                {
                    stack.Pop();
                    done = stack.Count == 0;
                    continue;
                }
                waitingFor = top.Current;
                if (waitingFor is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                if (waitingFor is WaitForSeconds wait)
                {
                    resumeTime = Time.time + wait.seconds;
                }
                return;
            }
        }

        internal void Resume(bool endOfFrame)
        {
            if (done)
            {
                return;
            }
            if (!Object.Alive(owner) || !Object.Alive(owner.owner) || !owner.owner.activeInHierarchy)
            {
                done = true;
                return;
            }
            bool ready;
            if (waitingFor is WaitForEndOfFrame)
            {
                ready = endOfFrame;
            }
            else if (endOfFrame || stepFrame >= Time.frameCount)
            {
                ready = false;
            }
            else if (waitingFor is WaitForSeconds)
            {
                ready = Time.time >= resumeTime - 1e-4f;
            }
            else
            {
                ready = !(waitingFor is Coroutine other) || other.done;
            }
            if (ready)
            {
                Step();
            }
        }
    }

    // Brings behaviours' life callbacks in line with their object's activity.
    internal static class Life
    {
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static void RefreshTree(GameObject go)
        {
            foreach (var c in go.components.ToArray())
            {
                if (c is MonoBehaviour behaviour)
                {
                    Refresh(behaviour);
                }
            }
            foreach (var child in go.rectTransform.children.ToArray())
            {
                RefreshTree(child.owner);
            }
        }

        internal static void Refresh(MonoBehaviour b)
        {
            var go = b.owner;
            if (b.destroyed || go == null)
            {
                return;
            }
            bool active = go.Live && go.activeInHierarchy;
            if (active && !b.awoken)
            {
                b.awoken = true;
                HeadlessPlayer.behaviours.Add(b);
                Send(b, "Awake");
                active = !b.destroyed && go.Live && go.activeInHierarchy;
            }
            if (active && b.enabled && !b.enableCalled)
            {
                b.enableCalled = true;
                Send(b, "OnEnable");
            }
            else if ((!active || !b.enabled) && b.enableCalled)
            {
                b.enableCalled = false;
                Send(b, "OnDisable");
            }
            if (!active && b.awoken)
            {
                b.StopAllCoroutines();
            }
        }

        // Calls a Unity message (any access, declared on the behaviour's class or a base) and logs what it throws.
        internal static void Send(MonoBehaviour b, string message, object arg = null)
        {
            var key = (b.GetType(), message);
            if (!methods.TryGetValue(key, out var method))
            {
                var args = arg == null ? Type.EmptyTypes : new[] { arg.GetType() };
                for (var t = b.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, args, null);
                }
                methods[key] = method;
            }
            if (method == null)
            {
                return;
            }
            try
            {
                var result = method.Invoke(b, BindingFlags.DoNotWrapExceptions, null, arg == null ? null : new[] { arg }, null);
                if (result is IEnumerator routine)
                {
                    b.StartCoroutine(routine);
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }
}
