/*
 * Contract for a module that reports whether it is ready for use.
 */
namespace GameFramework.Core
{
    public interface IGameModule
    {
        bool IsReady { get; }
    }
}
