/*
 * Pairs one ad service with a table of event handlers, one multicast delegate per event, which
 * AdManager adds to, removes from and raises by event.
 */
using System;
using System.Collections.Generic;

namespace CalsaLio.Implement
{
    internal class AdService
    {
        private IAdService _service;

        private IDictionary<AdEvent, EventHandler> _handlers;

        public IAdService Service { get { return _service; } }

        /// <summary>
        /// A null service is stored as given, with no check.
        /// </summary>
        public AdService(IAdService service)
        {
            _service = service;
            _handlers = new Dictionary<AdEvent, EventHandler>();
        }

        public void AddEvent(AdEvent evt, EventHandler handler)
        {
            // Further handlers for the same event are combined into one delegate that calls them
            // in the order they were added.
            if(_handlers.ContainsKey(evt))
                _handlers[evt] += handler;
            else
            {
                _handlers.Add(evt, handler);
            }
        }

        /// <summary>
        /// Drops every handler for the event at once.
        /// </summary>
        public void Remove(AdEvent evt)
        {
            if(_handlers.ContainsKey(evt))
                _handlers.Remove(evt);
        }

        public void Remove(AdEvent evt, EventHandler handler)
        {
            // Removing the last handler leaves a null value under the key, which TryGetHandler
            // reports as not found.
            if(_handlers.ContainsKey(evt))
                _handlers[evt] -= handler;
        }

        public void Clear()
        {
            foreach(var evt in new List<AdEvent>(_handlers.Keys))
                _handlers[evt] = (o, e) => { };

            _handlers.Clear();
        }

        public bool TryGetHandler(AdEvent evt, out EventHandler evtHandler)
        {
            return _handlers.TryGetValue(evt, out evtHandler) && evtHandler != null;
        }
    }
}
