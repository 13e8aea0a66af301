using UnityEngine;

/// <summary>
/// MonoBehaviour whose event listeners are on while it is enabled
/// </summary>
public abstract class MonoBehaviourEvent : MonoBehaviour
{
    private KGBase[] events = new KGBase[0];

    /// <summary>
    /// Called from Awake; the listeners start with OnEnable.
    /// </summary>
    protected void RegisterEvents(KGBase[] events)
    {
        this.events = events;
    }

    private void OnEnable()
    {
        foreach (KGBase curEvent in events)
        {
            curEvent.StartListening();
        }
        onenable();
    }

    private void OnDisable()
    {
        foreach (KGBase curEvent in events)
        {
            curEvent.StopListening();
        }
    }

    /// <summary>
    /// OnEnable of the subclass, called once its listeners are on
    /// </summary>
    protected abstract void onenable();
}
