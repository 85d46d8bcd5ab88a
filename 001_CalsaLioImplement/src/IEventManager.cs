/*
 * Raises string-named events to Action<IEventArg> handlers attached with an optional priority, one
 * IEventHolder per name; handlers can be dropped from one name or from all names.
 */
using System;

public interface IEventManager
{
    void RaiseEvent(string name, object sender = null, object data = null);
    void RaiseEvent(string name, IEventArg arg);
    void AttachEvent(string name, params Action<IEventArg>[] eventHandlers);
    void AttachEvent(string name, int priority, params Action<IEventArg>[] eventHandlers);
    void RemoveEvent(string name);
    IEventHolder GetEventHolder(string name);
    void RemoveHandlers(params Action<IEventArg>[] handlers);
    void RemoveHandlers(string name, params Action<IEventArg>[] handlers);
    void ClearAllEvent();
}
