namespace GameFramework
{
    /// <summary>
    /// Marks a type that can be sent through GameEvents.
    /// </summary>
    public interface IGameEvent
    {
    }

    /// <summary>
    /// Marks an object that listens to events; the typed IGameEventListener&lt;T&gt; says which.
    /// </summary>
    public interface IGameEventListener
    {
    }
}
