/*
 * Message kind and priority enums with three members each, and a sink contract that posts text,
 * flushes, and receives a string for a given text.
 */
namespace App.Messaging
{
    public enum MessageKind
    {
        Value0,
        Value1,
        Value2
    }

    public interface IMessageSink
    {
        void Post( string text );
        void Flush();
        string Receive( string text );
    }

    public enum MessagePriority
    {
        Value0,
        Value1,
        Value2
    }
}
