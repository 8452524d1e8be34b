namespace Telretor.Application.Managers
{
    public static class TutorialManager
    {
        // The tutorial's own steps: 2 once its confirm button is pressed, 3 after the last guide.
        public static int tutorialStep;
        public static int perfectGuideStep;

        /// <summary>
        /// The rotate tip has come up, pointing at angle: the guide running shows its last step,
        /// once. That guide counts as seen from then on.
        /// </summary>
        public static void ShowLastGuide(float angle)
        {
            if (LevelsManager.isTutorial && tutorialStep == 2)
            {
                tutorialStep = 3;
                GamePlayGuidePanel.Instance.ShowGuide(4);
                GamePlayGuidePanel.Instance.FinishGuide();
            }
            else if (LevelsManager.isPerfectGuide && perfectGuideStep == 2)
            {
                perfectGuideStep = 3;
                GamePlayGuidePanel.Instance.ShowPerfectGuide(3);
                PlayerData.Instance.IsPerfectRotateGuide = true;
            }
            else
            {
                return;
            }

            GameUIManager.Instance.ShowGuidePanel();
        }
    }
}
