/*
 * Sets up DOTween at startup with recycling and safe mode off, error-only logging, capacity for
 * 500 tweeners and 100 sequences, linear easing and normal updates. It then pauses all tweens on
 * application pause and plays them all on resume.
 */
using DG.Tweening;

namespace Telretor.Managers
{
    using Events = Telretor.Application.Events;
    public static class TweensManager
    {
        public static void Initialize()
        {
            Subscribe();
            DOTween.Init(false, false, LogBehaviour.ErrorsOnly).SetCapacity(500, 100);
            DOTween.defaultEaseType = Ease.Linear;
            DOTween.defaultUpdateType = UpdateType.Normal;
        }

        static void Subscribe()
        {
            Events.ApplicationPaused += OnApplicationPaused;
            Events.ApplicationResumed += OnApplicationResumed;
        }

        private static void OnApplicationPaused(bool audio) => DOTween.PauseAll();
        private static void OnApplicationResumed() => DOTween.PlayAll();
    }
}
