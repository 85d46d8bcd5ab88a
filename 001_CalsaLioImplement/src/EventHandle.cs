/*
 * Holds one multicast delegate of event handlers that starts as an empty handler and resets to
 * one, so Invoke needs no null check.
 */
using System;

namespace CalsaLio.Implement
{
    internal class EventHandle
    {
        public Action<IEventArg> Handles { get; private set; }

        public EventHandle()
        {
            Handles = (IEventArg) => { };
        }

        public void Add(params Action<IEventArg>[] evtHandlers)
        {
            for(int i = 0; i < evtHandlers.Length; i++)
            {
                // Removing first keeps each handler in the delegate at most once, however often it
                // is added.
                Handles -= evtHandlers[i];
                Handles += evtHandlers[i];
            }
        }

        public void Remove(params Action<IEventArg>[] evtHandlers)
        {
            for(int i = 0; i < evtHandlers.Length; i++)
                Handles -= evtHandlers[i];
        }

        public void Invoke(IEventArg arg)
        {
            Handles(arg);
        }

        public void Clear()
        {
            Handles = (IEventArg) => { };
        }
    }
}
