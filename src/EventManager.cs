using System;
using System.Collections.Generic;

/// <summary>
/// Game events. The driving code, which these files don't hold, triggers PlayerDeath and hears
/// CenterOnPlayer, EnableControls, SoftRestart, SoftReborn and Horn.
/// </summary>
public enum Events
{
    PlayerDeath,
    TriggerReborn,
    CenterOnPlayer,
    EnableControls,
    SoftRestart,
    SoftReborn,
    Horn
}

/// <summary>
/// Sends each event to the listeners that are on for it
/// </summary>
public static class EventManager
{
    private static Dictionary<Events, Delegate> listeners = new Dictionary<Events, Delegate>();

    public static void StartListening(Events eventName, Delegate listener)
    {
        Delegate curListeners;
        listeners.TryGetValue(eventName, out curListeners);
        listeners[eventName] = Delegate.Combine(curListeners, listener);
    }

    public static void StopListening(Events eventName, Delegate listener)
    {
        Delegate curListeners;
        listeners.TryGetValue(eventName, out curListeners);
        listeners[eventName] = Delegate.Remove(curListeners, listener);
    }

    public static void TriggerEvent(Events eventName)
    {
        Delegate curListeners;
        listeners.TryGetValue(eventName, out curListeners);
        (curListeners as Action)?.Invoke();
    }

    public static void TriggerEvent<T>(Events eventName, T param)
    {
        Delegate curListeners;
        listeners.TryGetValue(eventName, out curListeners);
        (curListeners as Action<T>)?.Invoke(param);
    }
}
