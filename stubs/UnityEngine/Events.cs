// Stand-in for Unity: UnityEvent and UnityAction (UnityEngine.Events). Listeners are kept in a list and
// called in the order they were added.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        protected readonly List<Delegate> m_Calls = new List<Delegate>();

        public void RemoveAllListeners()
        {
            m_Calls.Clear();
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call)
        {
            m_Calls.Add(call);
        }

        public void Invoke()
        {
            // A copy, so listeners added or removed during the call do not disturb this invocation.
            foreach (Delegate call in m_Calls.ToArray())
            {
                ((UnityAction)call)();
            }
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call)
        {
            m_Calls.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (Delegate call in m_Calls.ToArray())
            {
                ((UnityAction<T0>)call)(arg0);
            }
        }
    }
}
