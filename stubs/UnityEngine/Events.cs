// Stand-in for UnityEngine.Events: UnityAction delegates and UnityEvent listener lists: runtime
// listeners, and the persistent ones that a scene's author wires in the editor (serialized, so that
// a clone calls its own copy of the target). Own code, written from the project's callers.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

    /// <summary>A listener wired in the editor: a method of a scene object or prefab part, by name.</summary>
    [Serializable]
    internal class PersistentCall
    {
        [SerializeField]
        internal Object target;

        [SerializeField]
        internal string methodName;
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        [NonSerialized]
        private List<Delegate> listeners_;

        [SerializeField]
        private List<PersistentCall> persistentCalls_ = new List<PersistentCall>();

        /// <summary>
        /// What the editor wires: the call's target (a UnityEngine.Object) and method by name. The
        /// method takes the event's arguments, or none.
        /// </summary>
        public void AddPersistentListener(Delegate call)
        {
            persistentCalls_.Add(new PersistentCall { target = (Object)call.Target, methodName = call.Method.Name });
        }

        protected void Add(Delegate listener)
        {
            Listeners.Add(listener);
        }

        protected void Remove(Delegate listener)
        {
            Listeners.Remove(listener);
        }

        /// <summary>Persistent listeners first, then runtime ones; a listener's exception reaches the caller.</summary>
        protected void Raise(params object[] arguments)
        {
            foreach (var call in persistentCalls_.ToArray())
            {
                var method = call.target.GetType().GetMethod(call.methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                Invoke(() => method.Invoke(call.target, method.GetParameters().Length == 0 ? null : arguments));
            }
            foreach (var listener in Listeners.ToArray())
            {
                Invoke(() => listener.DynamicInvoke(arguments));
            }
        }

        private static void Invoke(Func<object> call)
        {
            try
            {
                call();
            }
            catch (TargetInvocationException exception)
            {
                ExceptionDispatchInfo.Capture(exception.InnerException).Throw();
            }
        }

        private List<Delegate> Listeners
        {
            get { return listeners_ ?? (listeners_ = new List<Delegate>()); }
        }

        public void RemoveAllListeners()
        {
            Listeners.Clear();
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { Add(call); }

        public void Invoke() { Raise(); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { Add(call); }

        public void RemoveListener(UnityAction<T0> call) { Remove(call); }

        public void Invoke(T0 arg0) { Raise(arg0); }
    }

    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1> call) { Add(call); }

        public void Invoke(T0 arg0, T1 arg1) { Raise(arg0, arg1); }
    }

    [Serializable]
    public class UnityEvent<T0, T1, T2> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1, T2> call) { Add(call); }

        public void RemoveListener(UnityAction<T0, T1, T2> call) { Remove(call); }

        public void Invoke(T0 arg0, T1 arg1, T2 arg2) { Raise(arg0, arg1, arg2); }
    }
}
