/*
 * Typed listeners handle events of T; a receiver accepts any IGameEvent together with its Type and
 * counts listeners for an object.
 */
namespace GameFramework
{
    public interface IGameEventListener<T> : IGameEventListener
    {
        void OnGameEvent(T arg);
    }

    public interface IGameEventReceiver : IGameEventListener
    {
        void Send(IGameEvent @event, System.Type type);

        int CalculateListeners(object obj);
    }
}
