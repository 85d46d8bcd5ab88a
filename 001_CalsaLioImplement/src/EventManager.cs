/*
 * Routes named events to handlers kept in a static table of EventHolder objects, one per event
 * name, shared by every instance. Attaching creates the holder on first use. Raising walks its
 * priorities and invokes each handle in turn. Removal works per name, per handler or for all names
 * at once.
 */
using System;
using System.Collections.Generic;

namespace CalsaLio.Implement
{
    internal class EventManager : IEventManager
    {
        static IDictionary<string, EventHolder> _eventHolders = new Dictionary<string, EventHolder>();

        public void RaiseEvent(string name, object sender, object data)
        {
            RaiseEvent(name, new EventArg(name, sender, data));
        }

        public void RaiseEvent(string name, IEventArg arg)
        {
            // An event name with no attached handlers is ignored.
            if(_eventHolders.ContainsKey(name))
            {
                var handlers = _eventHolders[name].EventHandlers;
                if(null != handlers)
                {
                    // Handlers run in ascending order of priority, because SortedList keeps its
                    // keys sorted; a copy is walked, so a handler may attach under a new priority.
                    foreach(var i in new List<EventHandle>(handlers.Values))
                        i.Invoke(arg);
                }
            }
        }

        public void AttachEvent(string name, params Action<IEventArg>[] eventHandlers)
        {
            // Handlers attached without a priority go to priority 0.
            AttachEvent(name, 0, eventHandlers);
        }

        public void AttachEvent(string name, int priority, params Action<IEventArg>[] eventHandlers)
        {
            if(_eventHolders.ContainsKey(name))
                _eventHolders[name].AddHandler(priority, eventHandlers);
            else
            {
                var eventHolder = new EventHolder();
                eventHolder.AddHandler(priority, eventHandlers);

                _eventHolders.Add(name, eventHolder);
            }
        }

        public void RemoveEvent(string name)
        {
            // Clears the holder's handlers before dropping it, so code still holding it from
            // GetEventHolder sees empty handlers.
            if(_eventHolders.ContainsKey(name))
            {
                _eventHolders[name].ClearHandler();
                _eventHolders.Remove(name);
            }
        }

        public IEventHolder GetEventHolder(string name)
        {
            EventHolder result;
            // Unknown names get the shared EventHolder.Default, not a new holder, so adding to it
            // does not make the name raisable.
            if(!_eventHolders.TryGetValue(name, out result))
                return EventHolder.Default;
            return result;
        }

        public void RemoveHandlers(params Action<IEventArg>[] handlers)
        {
            // Removes the given handlers from every priority of every event name.
            foreach(var i in _eventHolders)
                i.Value.RemoveHandler(handlers);
        }

        public void ClearAllEvent()
        {
            foreach(var i in _eventHolders)
                i.Value.ClearHandler();

            _eventHolders.Clear();
        }

        public void RemoveHandlers(string name, params Action<IEventArg>[] handlers)
        {
            if(_eventHolders.ContainsKey(name))
                _eventHolders[name].RemoveHandler(handlers);
        }
    }
}
