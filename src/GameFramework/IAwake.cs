/*
 * Contract for objects that expose an OnAwake callback.
 */
namespace GameFramework
{
    public interface IAwake
    {
        void OnAwake();
    }
}
