using Telretor.Application.Managers;
using UnityEngine;

namespace Telretor.Entities
{
    /// <summary>
    /// The player's racer, named after the player. Landings pay coins into the race HUD, shown as a
    /// "+N" tip above the car.
    /// </summary>
    public class Player : Character
    {
        public float currentRegularSpeed;

        private Text coinTip;

        protected override void Awake()
        {
            base.Awake();
            aiName = PlayerData.Instance.UserName;
            PlayerManager.player = this;
        }

        public void ShowCoinTip(int count)
        {
            GamePanel.Instance.progress.coinCount += count;
            GamePanel.Instance.progress.SetCoinCount();

            if (!coinTip)
            {
                coinTip = new GameObject("CoinTip").AddComponent<Text>();
                coinTip.transform.SetParent(transform);
                coinTip.SetPosition(0, 2, 0);
            }

            // Pops up, stays for a moment, then hides; a new tip restarts it.
            coinTip.SetText("+" + count);
            coinTip.Create();
            coinTip.SetScale(0);
            coinTip.Sequence(coinTip.Scale(0.2, 1), coinTip.Delay(0.8), coinTip.Finish(() => coinTip.Destroy()));
        }
    }
}
