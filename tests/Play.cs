using System;
using System.Globalization;
using System.IO;
using System.Linq;
using GameFramework;
using Player;
using TesingTemplate;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Drives the console player as a user would: a launch, taps by the printed name, the back
    /// key, game time.
    /// </summary>
    internal static class Play
    {
        /// <summary>
        /// A launch of the app; without keepPrefs it is the first launch on the device. The region
        /// of the culture is the device's region (the invariant culture is outside the EU).
        /// </summary>
        public static void Launch(bool keepPrefs = false, string culture = "")
        {
            if (!keepPrefs)
            {
                PlayerPrefs.DeleteAll();
            }
            CultureInfo.CurrentCulture = new CultureInfo(culture);
            GameScene.Start();
        }

        public static void Tap(string label)
        {
            Assert.True(ConsolePlayer.Tap(label), "'" + label + "' is not on the screen:\n" + ConsolePlayer.Screen());
        }

        public static void Back()
        {
            ConsolePlayer.Back();
        }

        public static string Screen
        {
            get { return ConsolePlayer.Screen(); }
        }

        public static T Ui<T>() where T : class, GameFramework.UI.IGameUiComponent
        {
            return Game.UI.Get<T>();
        }

        /// <summary>
        /// The word the current question asks for.
        /// </summary>
        public static Word Right()
        {
            return Field<Word>(Ui<ScreenGame>(), "right");
        }

        public static string RightName()
        {
            return Localization.Get(Right().Name);
        }

        public static T Field<T>(object target, string name)
        {
            return (T)GameScene.Field(target.GetType(), name).GetValue(target);
        }

        /// <summary>
        /// The log lines (Debug and the stand-ins write to the error stream) written by action.
        /// </summary>
        public static string[] Log(Action action)
        {
            var old = Console.Error;
            var log = new StringWriter();
            Console.SetError(log);
            try
            {
                action();
            }
            finally
            {
                Console.SetError(old);
            }
            return log.ToString().Split('\n').Select(l => l.TrimEnd('\r')).ToArray();
        }
    }
}
