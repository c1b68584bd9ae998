/*
 * Game event carrying whether the application is paused.
 */
namespace GameFramework.Events
{
    public struct EventApplicationPause : IGameEvent
    {
        public bool Pause;
    }
}
