using DG.Tweening;
using PathologicalGames;
using TMPro;
using UnityEngine;

/// <summary>
/// The coin and gem bar. It follows the player's coins and gems; a reward flies in as icons from the
/// UIPool that pop up where it was won and move onto the bar's coin or gem icon.
/// </summary>
public class InfoBar : MonoBehaviour
{
    public TextMeshProUGUI coinText;
    public TextMeshProUGUI jewelText;
    public Transform coinIcon;
    public Transform jewelIcon;

    void Awake()
    {
        PlayerData.Instance.CoinChange += CoinChange;
        PlayerData.Instance.JewelChange += JewelChange;
        CoinChange(PlayerData.Instance.Coin);
        JewelChange(PlayerData.Instance.Jewel);
    }

    void CoinChange(decimal coin)
    {
        coinText.text = Util.Format(coin);
    }

    void JewelChange(int jewel)
    {
        jewelText.text = Util.IntFormat(jewel);
    }

    public void PlayGetJewelAnimation(Vector3 worldPos)
    {
        PlayGetAnimation("JewelIcon", worldPos, jewelIcon);
    }

    public void PlayGetCoinAnimation(Vector3 worldPos)
    {
        PlayGetAnimation("CoinIcon", worldPos, coinIcon);
    }

    // Five icons grow in turn at worldPos, fly to the target in 0.4 s and go back to the pool.
    void PlayGetAnimation(string iconName, Vector3 worldPos, Transform target)
    {
        SpawnPool pool = PoolManager.Pools["UIPool"];
        for (int i = 0; i < 5; i++)
        {
            Transform icon = pool.Spawn(iconName);
            icon.SetParent(transform);
            icon.position = worldPos;
            icon.localScale = Vector3.zero;
            Sequence seq = DOTween.Sequence();
            seq.Append(icon.DOScale(1, 0.2f + 0.05f * i));
            seq.Append(icon.DOMove(target.position, 0.4f));
            seq.OnComplete(() => pool.Despawn(icon));
        }
    }
}
