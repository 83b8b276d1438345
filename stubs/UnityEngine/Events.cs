/*
 * Plain stand-in for the engine's UnityEvent: persistent listeners as a scene holds them (target,
 * public method name, optional fixed argument, call state), called by reflection, then the
 * listeners added in code. AddPersistentListener is the host side: what the scene file would hold.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public enum UnityEventCallState { Off = 0, EditorAndRuntime = 1, RuntimeOnly = 2 }

    public abstract class UnityEventBase
    {
        class Call
        {
            public Object target;
            public string method;
            public object argument;
            public UnityEventCallState state = UnityEventCallState.RuntimeOnly;
        }

        readonly List<Call> calls = new List<Call>();
        internal readonly List<Delegate> listeners = new List<Delegate>();

        public int GetPersistentEventCount() { return calls.Count; }

        public Object GetPersistentTarget(int index) { return calls[index].target; }

        public string GetPersistentMethodName(int index) { return calls[index].method; }

        public void SetPersistentListenerState(int index, UnityEventCallState state) { calls[index].state = state; }

        // Host side: a listener as the scene holds it, calling target's public method by name, with
        // `argument` if given, else with Invoke's argument if the method takes one, else with none.
        public void AddPersistentListener(Object target, string methodName, object argument = null)
        {
            calls.Add(new Call { target = target, method = methodName, argument = argument });
        }

        // Runs the persistent calls that were not Off as Invoke began, and hands back the listeners
        // added in code as they were then. Exceptions reach the caller unwrapped.
        internal Delegate[] RunPersistent(object[] invokeArgs)
        {
            Call[] due = calls.FindAll(c => c.state != UnityEventCallState.Off).ToArray();
            Delegate[] added = listeners.ToArray();
            foreach (Call c in due)
            {
                if (c.target == null) continue;
                object[] args = c.argument != null ? new[] { c.argument } : invokeArgs;
                MethodInfo m = Array.Find(c.target.GetType().GetMethods(), x => x.Name == c.method && x.GetParameters().Length == args.Length)
                    ?? Array.Find(c.target.GetType().GetMethods(), x => x.Name == c.method && x.GetParameters().Length == 0);
                try
                {
                    m.Invoke(c.target, m.GetParameters().Length == 0 ? null : args);
                }
                catch (TargetInvocationException e)
                {
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }
            return added;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void Invoke()
        {
            foreach (UnityAction call in RunPersistent(new object[0])) call();
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in RunPersistent(new object[] { arg0 })) call(arg0);
        }
    }
}
