/// <summary>
/// A listener that MonoBehaviourEvent turns on while it is enabled
/// </summary>
public abstract class KGBase
{
    public abstract void StartListening();

    public abstract void StopListening();
}
