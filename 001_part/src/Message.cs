namespace Robomodo.Util
{
    /// <summary>
    /// Base of what MessageRouter hands on; handlers are registered for a message's type.
    /// </summary>
    public class Message
    {
        public class Header
        {
        }

        public readonly Header header;

        public Message(Header header)
        {
            this.header = header;
        }
    }
}
