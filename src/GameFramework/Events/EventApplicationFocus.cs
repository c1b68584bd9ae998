/*
 * Game event carrying whether the application currently has focus.
 */
namespace GameFramework.Events
{
    public struct EventApplicationFocus : IGameEvent
    {
        public bool Focus;
    }
}
