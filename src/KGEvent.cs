/*
 * Binds one listener without a parameter to a fixed event, so it can be added to EventManager and
 * removed again. StopListening removes the same delegate instance that StartListening added.
 */
using System;

/// <summary>
/// Listens to one event without a parameter
/// </summary>
public class KGEvent : KGBase
{
    private Events eventName;
    private Action listener;

    public KGEvent(Events eventName, Action listener)
    {
        this.eventName = eventName;
        this.listener = listener;
    }

    public override void StartListening()
    {
        EventManager.StartListening(eventName, listener);
    }

    public override void StopListening()
    {
        EventManager.StopListening(eventName, listener);
    }
}
