/*
 * Carries one event's name, sender and data; the constructor sets all three, and nothing outside
 * the class can change them afterward.
 */
namespace CalsaLio.Implement
{
    internal class EventArg : IEventArg
    {
        public string Name { get; private set; }

        public object Sender { get; private set; }

        public object Data { get; private set; }

        public EventArg(string name, object sender, object data)
        {
            Name = name;
            Sender = sender;
            Data = data;
        }
    }
}
