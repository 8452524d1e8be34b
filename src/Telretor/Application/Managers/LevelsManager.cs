namespace Telretor.Application.Managers
{
    public static class LevelsManager
    {
        public static bool isTutorial;
        public static bool isPerfectGuide;

        // Track position (z) of the level's finish line.
        private static float finishZ = 1000f;

        /// <summary>
        /// Called by the race world when it builds a level: a level race is the tutorial until the
        /// play guide is finished, then the perfect-rotation guide until that one is shown.
        /// </summary>
        public static void StartLevel(float finish)
        {
            finishZ = finish;
            PlayerData data = PlayerData.Instance;
            isTutorial = data.GameMode == 0 && !data.IsFinishShowPlayGameGuide;
            isPerfectGuide = data.GameMode == 0 && !isTutorial && !data.IsPerfectRotateGuide;
            TutorialManager.tutorialStep = 0;
            TutorialManager.perfectGuideStep = 0;
            StatesManager.currentState = StatesManager.State.Menu;
        }

        public static float GetPlayerProgress()
        {
            return System.Math.Clamp(PlayerManager.player.GetPositionZ() / finishZ, 0f, 1f);
        }
    }
}
