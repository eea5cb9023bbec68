/*
 * Wraps one AnalyticEvent as a Message, so MessageRouter handlers registered for this type receive
 * it.
 */
using Robomodo.Util;

public class AnalyticEventMessage : Message
{
    public readonly AnalyticEvent Event;

    public AnalyticEventMessage(Header header, AnalyticEvent analyticEvent)
        : base(header)
    {
        Event = analyticEvent;
    }
}
