/*
 * Each static event is paired with an OnX method that raises it with the given arguments; raising
 * one with no subscribers does nothing. Because the events are static they outlive scenes, so
 * subscribers from a finished scene stay attached until Clear runs.
 */
using System;

namespace Telretor.Application
{
    /// <summary>
    /// The game's static events: the race world raises them with the OnX methods, the HUD, the
    /// tween manager and the buttons' listeners subscribe.
    /// </summary>
    public static class Events
    {
        public static event Action PlayerFlipped;
        /// <summary>
        /// The arguments are passed through unchanged from OnPlayerLanded: perfect, then count.
        /// </summary>
        public static event Action<bool, int> PlayerLanded;
        public static event Action<bool> BotCollidedWithPlayer;
        public static event Action PlayerCrashed;
        public static event Action AnimateRevive;
        public static event Action BotGame;
        /// <summary>
        /// The bool is whatever OnApplicationPaused was given as audio.
        /// </summary>
        public static event Action<bool> ApplicationPaused;
        public static event Action ApplicationResumed;
        public static event Action ButtonDown;
        public static event Action ButtonUp;
        public static event Action ButtonClicked;

        public static void OnPlayerFlipped() => PlayerFlipped?.Invoke();
        public static void OnPlayerLanded(bool perfect, int count) => PlayerLanded?.Invoke(perfect, count);
        public static void OnBotCollidedWithPlayer(bool crash) => BotCollidedWithPlayer?.Invoke(crash);
        public static void OnPlayerCrashed() => PlayerCrashed?.Invoke();
        public static void OnAnimateRevive() => AnimateRevive?.Invoke();
        public static void OnBotGame() => BotGame?.Invoke();
        public static void OnApplicationPaused(bool audio) => ApplicationPaused?.Invoke(audio);
        public static void OnApplicationResumed() => ApplicationResumed?.Invoke();
        public static void OnButtonDown() => ButtonDown?.Invoke();
        public static void OnButtonUp() => ButtonUp?.Invoke();
        public static void OnButtonClicked() => ButtonClicked?.Invoke();

        // A new scene starts with no handlers left from objects of the one before.
        public static void Clear()
        {
            // Setting each event to null drops all of its handlers. Any event added to this class
            // must be cleared here too, or it keeps old handlers.
            PlayerFlipped = null;
            PlayerLanded = null;
            BotCollidedWithPlayer = null;
            PlayerCrashed = null;
            AnimateRevive = null;
            BotGame = null;
            ApplicationPaused = null;
            ApplicationResumed = null;
            ButtonDown = null;
            ButtonUp = null;
            ButtonClicked = null;
        }
    }
}
