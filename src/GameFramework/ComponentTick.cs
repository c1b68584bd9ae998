/*
 * Five interfaces, each extending ITickable with a single callback, so an object takes part in any
 * subset of update phases by implementing the matching ones.
 */
namespace GameFramework
{
    public interface ITick : ITickable
    {
        void OnTick();
    }

    public interface ILateTick : ITickable
    {
        void OnLateTick();
    }

    public interface IFixedTick : ITickable
    {
        void OnFixedTick();
    }

    public interface IEndTick : ITickable
    {
        void OnEndTick();
    }

    public interface ISecondsTick : ITickable
    {
        void OnSecondsTick();
    }
}
