/// <summary>
/// What a named event's handlers receive: its name, sender and data.
/// </summary>
public interface IEventArg
{
    string Name { get; }
    object Sender { get; }
    object Data { get; }
}
