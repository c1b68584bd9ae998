/*
 * Game event carrying a scene identifier string.
 */
namespace GameFramework.Events
{
    public struct GameEventSceneActive : IGameEvent
    {
        public string Scene;
    }
}
