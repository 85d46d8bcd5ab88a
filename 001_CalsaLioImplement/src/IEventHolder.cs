/*
 * Holds one event's handlers grouped by an int priority; each group can be removed whole or one
 * handler at a time.
 */
using System;

public interface IEventHolder
{
    void ClearHandler();
    void RemoveHandler(params Action<IEventArg>[] evtHandlers);
    void RemoveHandler(int priority);
    void RemoveHandler(int priority, params Action<IEventArg>[] evtHandlers);
    void AddHandler(int priority, params Action<IEventArg>[] evtHandlers);
    Action<IEventArg>[] GetHandlers();
}
