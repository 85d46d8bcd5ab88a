/*
 * Groups event handlers by integer priority, each priority holding one EventHandle, kept in a
 * SortedList so walking it goes from lowest to highest priority.
 */
using System;
using System.Collections.Generic;

namespace CalsaLio.Implement
{
    internal class EventHolder : IEventHolder
    {
        /// <summary>
        /// A shared empty holder that EventManager returns for unknown names; handlers added to it
        /// are not raised by any name.
        /// </summary>
        public static readonly IEventHolder Default = new EventHolder();

        public SortedList<int, EventHandle> EventHandlers { get; private set; }

        public EventHolder()
        {
            EventHandlers = new SortedList<int, EventHandle>();
        }

        public void ClearHandler()
        {
            foreach(var i in EventHandlers)
                i.Value.Clear();
        }

        public void RemoveHandler(params Action<IEventArg>[] evtHandlers)
        {
            foreach(var i in EventHandlers)
                i.Value.Remove(evtHandlers);
        }

        /// <summary>
        /// Clears the handlers but keeps the priority entry.
        /// </summary>
        public void RemoveHandler(int priority)
        {
            if(EventHandlers.ContainsKey(priority))
                EventHandlers[priority].Clear();
        }

        public void RemoveHandler(int priority, params Action<IEventArg>[] evtHandlers)
        {
            if(EventHandlers.ContainsKey(priority))
                EventHandlers[priority].Remove(evtHandlers);
        }

        public void AddHandler(int priority, params Action<IEventArg>[] evtHandlers)
        {
            if(!EventHandlers.ContainsKey(priority))
                EventHandlers.Add(priority, new EventHandle());

            EventHandlers[priority].Add(evtHandlers);
        }

        /// <summary>
        /// Returns one combined delegate per priority, in ascending priority order; with priorities
        /// 5 and -1 attached, index 0 holds the -1 handlers.
        /// </summary>
        public Action<IEventArg>[] GetHandlers()
        {
            var iHandlers = new Action<IEventArg>[EventHandlers.Count];

            var i = 0;
            foreach(var evt in EventHandlers)
            {
                iHandlers[i] = evt.Value.Handles;
                i++;
            }
            return iHandlers;
        }
    }
}
