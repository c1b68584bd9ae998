using System.Collections.Generic;
using UnityEngine;

namespace GameFramework.UI
{
    /// <summary>
    /// The UI module of the scene: knows every screen and window under it. A shown screen
    /// replaces the active one, a shown window opens over it. The back key closes the last open
    /// window, or else goes to the active screen's back screen.
    /// </summary>
    public class GameModuleUI : MonoBehaviour, IGameUI
    {
        [SerializeField]
        private ScreenBase _firstScreen;

        private readonly List<MonoBehaviour> _components = new List<MonoBehaviour>();
        private readonly List<WindowBase> _openWindows = new List<WindowBase>();

        public bool IsReady { get; private set; }

        public ScreenBase ActiveScreen { get; set; }

        private void Awake()
        {
            Game.UI = this;

            _components.AddRange(GetComponentsInChildren<ScreenBase>(true));
            _components.AddRange(GetComponentsInChildren<WindowBase>(true));
            foreach (var e in _components)
            {
                e.gameObject.SetActive(false);
            }
        }

        private void Start()
        {
            // Through the core, so screens get their events and ticks, and Clear drops them.
            foreach (var e in _components)
            {
                Game.Core.Add(e);
            }

            ShowScreen(_firstScreen, true);
            IsReady = true;
        }

        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                BackScreen();
            }
        }

        public T Get<T>() where T : class, IGameUiComponent
        {
            foreach (var e in _components)
            {
                var component = e as T;
                if (component != null)
                {
                    return component;
                }
            }

            return null;
        }

        public T Show<T>() where T : class, IGameUiComponent
        {
            var component = Get<T>();
            var screen = component as ScreenBase;
            if (screen != null)
            {
                ShowScreen(screen, true);
            }
            else
            {
                var window = component as WindowBase;
                _openWindows.Remove(window);
                _openWindows.Add(window);
                window.Show();
            }

            return component;
        }

        public T Hide<T>() where T : class, IWindow
        {
            var window = Get<T>();
            _openWindows.Remove(window as WindowBase);
            window.Hide();

            return window;
        }

        public IScreen BackScreen()
        {
            for (var i = _openWindows.Count - 1; i >= 0; i--)
            {
                var window = _openWindows[i];
                _openWindows.RemoveAt(i);

                // A window may have hidden itself; such an entry is only dropped.
                if (window.gameObject.activeSelf)
                {
                    window.Hide();
                    return null;
                }
            }

            var screen = ActiveScreen.BackScreen();
            if (screen != null)
            {
                ShowScreen(screen, false);
            }

            return screen;
        }

        /// <summary>
        /// Going back doesn't make the screen remember the one it leaves, so the chain of
        /// previous screens unwinds. A screen shown again while it is still on that chain keeps
        /// its own way back, so the chain never loops.
        /// </summary>
        private void ShowScreen(ScreenBase screen, bool remember)
        {
            if (screen == ActiveScreen) return;

            var previous = ActiveScreen;
            ActiveScreen = screen;
            var back = previous;
            while (back != null && back != screen) back = back.PreviousScreen;
            if (remember && back == null)
            {
                screen.PreviousScreen = previous;
            }

            if (previous != null)
            {
                previous.Hide();
            }

            screen.Show();
        }
    }
}
