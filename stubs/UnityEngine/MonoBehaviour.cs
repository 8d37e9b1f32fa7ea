// Stand-in for the Unity engine: Behaviour and MonoBehaviour, the messages Unity sends by name (found by
// reflection whatever their access), coroutines with their yield instructions, and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Behaviour : Component
    {
        bool enabledValue = true;
        internal bool awoken;
        internal bool live; // OnEnable sent and no OnDisable since

        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (enabledValue == value)
                    return;
                enabledValue = value;
                if (awoken && !destroyed && gameObject.activeInHierarchy)
                {
                    if (value)
                        Enable();
                    else
                        Disable();
                }
            }
        }

        internal bool isLive { get { return live && !destroyed; } }

        // The object became active in the hierarchy (or this was added to an active object).
        internal void Activated()
        {
            if (!awoken)
            {
                awoken = true;
                Host.behaviours.Add(this);
                Messages.Call(this, "Awake");
            }
            if (enabledValue && !destroyed && gameObject.activeInHierarchy)
                Enable();
        }

        internal void Deactivated()
        {
            Disable();
            Host.StopCoroutines(this, null);
        }

        void Enable()
        {
            if (live)
                return;
            live = true;
            Messages.Call(this, "OnEnable");
        }

        internal void Disable()
        {
            if (!live)
                return;
            live = false;
            Messages.Call(this, "OnDisable");
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public static void print(object message)
        {
            Debug.Log(message);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return StartCoroutine(routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo method = Messages.Find(GetType(), methodName, true);
            if (method == null)
            {
                Host.Error("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            object[] args = method.GetParameters().Length == 0 ? null : new[] { value };
            // A method that is not a coroutine is just called, as Unity does.
            if (!typeof(IEnumerator).IsAssignableFrom(method.ReturnType))
            {
                Messages.Invoke(this, method, args);
                return null;
            }
            IEnumerator routine;
            try
            {
                routine = (IEnumerator)method.Invoke(this, args);
            }
            catch (TargetInvocationException e)
            {
                Host.Exception(e.InnerException);
                return null;
            }
            return StartCoroutine(routine, methodName);
        }

        Coroutine StartCoroutine(IEnumerator routine, string methodName)
        {
            if (!gameObject.activeInHierarchy)
            {
                Host.Error("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var coroutine = new Coroutine(this, routine, methodName);
            Host.coroutines.Add(coroutine);
            coroutine.Advance();
            return coroutine;
        }

        public void StopCoroutine(string methodName)
        {
            Host.StopCoroutines(this, c => c.methodName == methodName);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Host.StopCoroutines(this, c => c.routine == routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            Host.StopCoroutines(this, c => c == routine);
        }

        public void StopAllCoroutines()
        {
            Host.StopCoroutines(this, null);
        }

        public void Invoke(string methodName, float time)
        {
            Host.invokes.Add(new Invocation(this, methodName, time, 0f));
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Host.invokes.Add(new Invocation(this, methodName, time, repeatRate));
        }

        public void CancelInvoke()
        {
            Host.invokes.RemoveAll(i => ReferenceEquals(i.owner, this));
        }

        public void CancelInvoke(string methodName)
        {
            Host.invokes.RemoveAll(i => ReferenceEquals(i.owner, this) && i.methodName == methodName);
        }

        public bool IsInvoking(string methodName)
        {
            return Host.invokes.Exists(i => ReferenceEquals(i.owner, this) && i.methodName == methodName);
        }
    }

    public sealed class Coroutine
    {
        enum Wait { NextFrame, Seconds, EndOfFrame, FixedUpdate, Other, Operation }

        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal readonly string methodName;
        internal bool done;
        Wait wait;
        int frame;          // the frame from which it may resume
        double resumeTime;  // for WaitForSeconds
        Coroutine other;    // for a nested coroutine
        AsyncOperation operation;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner;
            this.routine = routine;
            this.methodName = methodName;
        }

        // Runs one step of the routine and records what it waits for.
        internal void Advance()
        {
            bool more;
            try
            {
                more = routine.MoveNext();
            }
            catch (Exception e)
            {
                Host.Exception(e);
                more = false;
            }
            if (done)
                return;
            if (!more)
            {
                done = true;
                // A coroutine waiting for this one goes on at once.
                foreach (Coroutine waiting in Host.coroutines.ToArray())
                {
                    if (!waiting.done && waiting.wait == Wait.Other && waiting.other == this)
                        waiting.Advance();
                }
                return;
            }
            object current = routine.Current;
            frame = Host.frameCount + 1;
            if (current is WaitForSeconds seconds)
            {
                wait = Wait.Seconds;
                resumeTime = Host.gameTime + seconds.seconds;
            }
            else if (current is WaitForEndOfFrame)
            {
                wait = Wait.EndOfFrame;
                frame = Host.inEndOfFrame ? Host.frameCount + 1 : Host.frameCount;
            }
            else if (current is WaitForFixedUpdate)
                wait = Wait.FixedUpdate;
            else if (current is Coroutine c)
            {
                wait = Wait.Other;
                other = c;
            }
            else if (current is IEnumerator nested)
            {
                wait = Wait.Other;
                other = owner.StartCoroutine(nested);
            }
            else if (current is AsyncOperation op)
            {
                wait = Wait.Operation;
                operation = op;
            }
            else
                wait = Wait.NextFrame; // null, a finished WWW, anything else
        }

        internal bool ReadyInFixedUpdate()
        {
            return wait == Wait.FixedUpdate && Host.frameCount >= frame;
        }

        internal bool ReadyInFrame()
        {
            switch (wait)
            {
                case Wait.NextFrame: return Host.frameCount >= frame;
                case Wait.Seconds: return Host.gameTime >= resumeTime - 1e-6;
                case Wait.Other: return (other == null || other.done) && Host.frameCount >= frame;
                case Wait.Operation: return operation.isDone && Host.frameCount >= frame;
                default: return false;
            }
        }

        internal bool ReadyAtEndOfFrame()
        {
            return wait == Wait.EndOfFrame && Host.frameCount >= frame;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame
    {
    }

    public sealed class WaitForFixedUpdate
    {
    }

    sealed class Invocation
    {
        internal readonly MonoBehaviour owner;
        internal readonly string methodName;
        internal readonly float repeatRate;
        internal double time;

        internal Invocation(MonoBehaviour owner, string methodName, float delay, float repeatRate)
        {
            this.owner = owner;
            this.methodName = methodName;
            this.repeatRate = repeatRate;
            time = Host.gameTime + delay;
        }
    }

    // Finds and calls the methods Unity calls by name, on MonoBehaviours only. Exceptions are logged.
    static class Messages
    {
        static readonly Dictionary<(Type, string, bool), MethodInfo> cache = new Dictionary<(Type, string, bool), MethodInfo>();

        // The most derived instance method of that name with no parameter (or, when allowed, one).
        internal static MethodInfo Find(Type type, string name, bool oneParameterAllowed)
        {
            var key = (type, name, oneParameterAllowed);
            if (cache.TryGetValue(key, out MethodInfo found))
                return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    int count = m.GetParameters().Length;
                    if (m.Name == name && (count == 0 || (oneParameterAllowed && count == 1)))
                    {
                        found = m;
                        break;
                    }
                }
            }
            cache[key] = found;
            return found;
        }

        // Calls a message with no argument; returns what it returned (Start may be a coroutine).
        internal static object Call(Behaviour target, string name)
        {
            if (!(target is MonoBehaviour))
                return null;
            MethodInfo method = Find(target.GetType(), name, false);
            return method == null ? null : Invoke(target, method, null);
        }

        internal static object Invoke(object target, MethodInfo method, object[] args)
        {
            try
            {
                return method.Invoke(target, args);
            }
            catch (Exception e)
            {
                Host.Exception(e is TargetInvocationException ? e.InnerException : e);
                return null;
            }
        }

        // SendMessage: every MonoBehaviour of an active object that has the method receives it.
        internal static bool Send(GameObject go, string name, object value, bool hasValue)
        {
            bool received = false;
            if (!go.activeInHierarchy)
                return received;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour) || c.destroyed)
                    continue;
                MethodInfo method = Find(c.GetType(), name, true);
                if (method == null)
                    continue;
                received = true;
                ParameterInfo[] parameters = method.GetParameters();
                object[] args = null;
                if (parameters.Length == 1)
                {
                    Type type = parameters[0].ParameterType;
                    args = new[] { hasValue && value != null ? value : type.IsValueType ? Activator.CreateInstance(type) : null };
                }
                Invoke(c, method, args);
            }
            return received;
        }
    }
}
