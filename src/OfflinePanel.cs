using TMPro;
using UnityEngine;

/// <summary>
/// The reward for the time away, queued by AutoShowPanel; collecting it credits the coins.
/// </summary>
public class OfflinePanel : BasePanel
{
    public static OfflinePanel Instance;

    public TextMeshProUGUI rewardText;
    private decimal reward;

    public override void Init()
    {
        Instance = this;
        base.Init();
    }

    public void SetData(decimal reward)
    {
        this.reward = reward;
        rewardText.text = Util.Format(reward);
    }

    public void CollectOnClick()
    {
        PlayerData.Instance.Coin += reward;
        AudioManager.Instance.PlaySound(SoundName.GetAward);
        UIManager.Instance.HidePanel();
    }
}
