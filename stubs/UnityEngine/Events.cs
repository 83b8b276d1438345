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
        // Four entries per persistent call: target, method name, argument, state. A flat List<object>
        // because Instantiate gives a copied component such a list as a new one with the references
        // into the copied hierarchy pointed at their copies (see Bind).
        internal List<object> calls = new List<object>();
        internal readonly List<Delegate> listeners = new List<Delegate>();

        // The type of Invoke's argument, null when Invoke takes none.
        internal virtual Type ArgumentType { get { return null; } }

        public int GetPersistentEventCount() { return calls.Count / 4; }

        public Object GetPersistentTarget(int index) { return (Object)calls[index * 4]; }

        public string GetPersistentMethodName(int index) { return (string)calls[index * 4 + 1]; }

        public void SetPersistentListenerState(int index, UnityEventCallState state)
        {
            if (index < 0 || index >= GetPersistentEventCount()) throw new ArgumentOutOfRangeException(nameof(index));
            calls[index * 4 + 3] = state;
        }

        // Host side: a listener as the scene holds it, calling target's public method by name, with
        // `argument` if given, else with Invoke's argument or none. The method must exist.
        public void AddPersistentListener(Object target, string methodName, object argument = null)
        {
            if ((object)target == null) throw new ArgumentNullException(nameof(target));
            if (Resolve(target, methodName, argument, out _) == null)
            {
                throw new MissingMethodException(target.GetType().Name, methodName);
            }
            calls.AddRange(new object[] { target, methodName, argument, UnityEventCallState.RuntimeOnly });
        }

        public void RemoveAllListeners() { listeners.Clear(); }

        // Runs the persistent calls that were not Off as Invoke began and returns the listeners added
        // in code as they were then, for Invoke to call next. Exceptions reach the caller unwrapped.
        internal Delegate[] RunPersistent(object arg)
        {
            List<object> due = new List<object>();
            for (int i = 0; i < calls.Count; i += 4)
            {
                if ((UnityEventCallState)calls[i + 3] != UnityEventCallState.Off) due.AddRange(calls.GetRange(i, 3));
            }
            Delegate[] added = listeners.ToArray();
            for (int i = 0; i < due.Count; i += 3)
            {
                Object target = (Object)due[i];
                if (target == null) continue;
                MethodInfo m = Resolve(target, (string)due[i + 1], due[i + 2], out object[] args, arg);
                if (m == null) throw new MissingMethodException(target.GetType().Name, (string)due[i + 1]);
                try
                {
                    m.Invoke(target, args);
                }
                catch (TargetInvocationException e)
                {
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }
            return added;
        }

        // The public method a persistent call reaches and its arguments: with the fixed argument if
        // there is one, else with Invoke's argument where the event has one and the method takes it,
        // else with none.
        MethodInfo Resolve(Object target, string name, object fixedArg, out object[] args, object arg = null)
        {
            MethodInfo[] methods = Array.FindAll(target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public), m => m.Name == name);
            args = null;
            if (fixedArg != null) return Match(methods, fixedArg.GetType(), fixedArg, out args);
            if (ArgumentType != null)
            {
                MethodInfo m = Match(methods, ArgumentType, arg, out args);
                if (m != null) return m;
            }
            args = null;
            return Array.Find(methods, m => m.GetParameters().Length == 0);
        }

        static MethodInfo Match(MethodInfo[] methods, Type type, object value, out object[] args)
        {
            args = null;
            foreach (MethodInfo m in methods)
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 1 && ps[0].ParameterType.IsAssignableFrom(type)) { args = new[] { value }; return m; }
            }
            foreach (MethodInfo m in methods)
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length != 1 || !ps[0].ParameterType.IsPrimitive || !(value is IConvertible)) continue;
                try { args = new[] { Convert.ChangeType(value, ps[0].ParameterType) }; return m; }
                catch (Exception e) when (e is InvalidCastException || e is FormatException || e is OverflowException) { }
            }
            return null;
        }

        // For a component's event property. Instantiate copies a component's fields as they are, so a
        // copy would share its original's event; the component therefore also keeps the event's
        // persistent calls in a field of its own, which the copy gets as a new, remapped list. When
        // that list is not the event's, the copy takes a new event around it (listeners added in code
        // are not copied, as in the engine).
        internal static T Bind<T>(ref T evt, ref List<object> calls) where T : UnityEventBase, new()
        {
            if (evt == null || calls == null)
            {
                evt = evt ?? new T();
                calls = evt.calls;
            }
            else if (evt.calls != calls)
            {
                evt = new T { calls = calls };
            }
            return evt;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void RemoveListener(UnityAction call) { listeners.RemoveAll(d => d.Equals(call)); }

        public void Invoke()
        {
            foreach (UnityAction call in RunPersistent(null)) call();
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        internal override Type ArgumentType { get { return typeof(T0); } }

        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }

        public void RemoveListener(UnityAction<T0> call) { listeners.RemoveAll(d => d.Equals(call)); }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in RunPersistent(arg0)) call(arg0);
        }
    }
}
