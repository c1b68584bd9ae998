using GameFramework.Ads;
using GameFramework.Events;
using GameFramework.Interfaces;
using GameFramework.UI;
using UnityEngine.SceneManagement;

namespace GameFramework
{
    /// <summary>
    /// Global access to the core and its modules. The core is activated once a scene has loaded
    /// (its objects have awoken) and cleared when the scene goes.
    /// </summary>
    public static class Game
    {
        private static GameState _state;

        public static IGameCore Core { get; set; }
        public static GameTicks Ticks { get; set; }
        public static GameEvents Events { get; set; }
        public static DataOptions Options { get; set; }
        public static IGameAds Ads { get; set; }
        public static IGameSound Sound { get; set; }
        public static IGameUI UI { get; set; }

        static Game()
        {
            SceneManager.sceneLoaded += OnSceneLoaded;
            SceneManager.sceneUnloaded += OnSceneUnloaded;
        }

        private static void OnSceneLoaded(Scene scene, LoadSceneMode mode)
        {
            if (Core == null) return;

            Core.Activate();
            Events.Send(new GameEventSceneActive { Scene = scene.name });
        }

        private static void OnSceneUnloaded(Scene scene)
        {
            if (Core == null) return;

            Core.Clear();
        }

        public static T Get<T>()
        {
            if (Core == null) return default(T);

            return Core.Get<T>();
        }

        /// <summary>
        /// True only when every flag of state is set.
        /// </summary>
        public static bool HasState(GameState state)
        {
            return (_state & state) == state;
        }

        public static void SetState(GameState state, bool value)
        {
            if (value)
            {
                _state |= state;
            }
            else
            {
                _state &= ~state;
            }
        }
    }
}
