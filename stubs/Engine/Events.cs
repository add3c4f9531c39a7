// Stand-in for UnityEngine.Events: UnityAction and UnityEvent, a list of listeners called in order.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        // A plain list field, so Instantiate can point each listener at the clone's parts.
        List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void RemoveAllListeners() => listeners.Clear();

        /// <summary>
        /// Calls the listeners there were when it started.
        /// </summary>
        public void Invoke()
        {
            foreach (var call in listeners.ToArray()) call();
        }
    }
}
