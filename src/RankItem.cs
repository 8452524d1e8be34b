/*
 * One row of the results leaderboard. SetData places the row by rank, fills the name and kill
 * texts, and picks the background, winner icon and coin-multiplier badge by whether the row is
 * first, second or the player's own. RankMove animates the row with DOTween: rows below the player
 * start one row higher and step down into place, bottom row first, while the player's row climbs
 * from the bottom. A top-three finish slows time to half speed just before the row lands.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Telretor.Application.Managers;

public class RankItem : MonoBehaviour
{
    public Image bg;
    public TMPro.TextMeshProUGUI rankText;
    public TMPro.TextMeshProUGUI nameText;
    public TMPro.TextMeshProUGUI killText;
    public TMPro.TextMeshProUGUI coinText;
    public Text nameTxt;//过关继续游戏排行榜名称

    public GameObject winIcon;

    public void SetData(int rank, string name)
    {

        // Rows are 64 units apart: rank 1 sits at y 18, and rank 3 at 18 - 128 = -110.
        transform.localPosition = new Vector3(0, 18 - 64f * (rank - 1), 0);

        rankText.text = rank.ToString();

        // Names longer than five characters are cut to five plus an ellipsis, and both the TMP and
        // the legacy Text label get the same string.
        nameText.text = name.Length > 5 ? name.Substring(0, 5) + "..." : name;

        // Other rows show a random count from 1 to 4, since Range's integer upper bound is
        // exclusive. The player's row is overwritten with the real count.
        killText.text = UnityEngine.Random.Range(1, 5).ToString();

        nameTxt.text = name.Length > 5 ? name.Substring(0, 5) + "..." : name;

        bool isMe = rank == CharactersManager.GetPlayerPosition();
        if (isMe)
        {
            killText.text = Progress.killCount.ToString();
        }
        else
        {
            // The switch below sets the badge for every row, so ranks 1 and 2 show it even when
            // this line hides it.
            coinText.transform.parent.gameObject.SetActive(false);
        }
        if (rank == 1)
        {
            bg.sprite = AtlasManager.Instance.GetSprite(AtlasType.UIAtlas, "one");
            winIcon.SetActive(true);
        }
        else
        {
            winIcon.SetActive(false);

            if (isMe)
            {
                bg.sprite = AtlasManager.Instance.GetSprite(AtlasType.UIAtlas, "me");
            }
            else
            {
                bg.sprite = AtlasManager.Instance.GetSprite(AtlasType.UIAtlas, "him");
            }
        }
        bg.SetNativeSize();
        // ---------瓜分比例-----------
        switch (rank)
        {
            // x2 for first and x1.5 for second, matching the coin multipliers WinPanel applies by
            // position.
            case 1:
                coinText.transform.parent.gameObject.SetActive(true);
                coinText.transform.parent.localPosition = new Vector3(355f,5f,0f);
                coinText.text = "x2";
                break;
            case 2:
                coinText.transform.parent.gameObject.SetActive(true);
                coinText.transform.parent.localPosition = new Vector3(280f,5f,0f);
                coinText.text = "x1.5";
                break;
            default:
                coinText.transform.parent.gameObject.SetActive(false);
                break;

        }
        if (isMe && rank == 1)
        {
            MissionCheckMgr.Instance.CheckMission(MissionType.Rank,1);
        }


    }

    public void RankMove(bool isPlayer, int index, float disTime)
    {




        if (isPlayer)
        {
            float y = transform.localPosition.y;
            transform.localPosition = new Vector3(0, -494f, 0);
            // The row climbs from y -494 to its slot over (9 - index) * disTime; for example,
            // index 4 with disTime 0.3 gives 1.5 s.
            transform.DOLocalMoveY(y, (9 - index) * disTime)
                     .SetEase(Ease.Linear).OnComplete(() =>
                         {
                             Sequence move = DOTween.Sequence();
                             // On landing, a top-three row holds 0.6 s and then scales down from
                             // 1.6 to 1. Other rows pulse to 1.2 and back. Normal time scale is
                             // restored here.
                             if (index < 3)
                             {
                                 move.AppendInterval(0.6f);
                             }
                             else
                             {
                                 move.Append(transform.DOScale(1.2f, 0.2f));
                             }
                             move.Append(transform.DOScale(1f, 0.1f));
                             Time.timeScale = 1;
                         });
            if (index < 3)
            {
                Sequence timeScale = DOTween.Sequence();
                // Half speed starts 0.6 s before the climb ends; for index 0 with disTime 0.2,
                // that is at 1.8 - 0.6 = 1.2 s.
                timeScale.AppendInterval((9 - index) * disTime - 0.6f);
                timeScale.OnComplete(() =>
                {
                    Time.timeScale = 0.5f;
                });
                Sequence movesp = DOTween.Sequence();
                movesp.AppendInterval((9 - index) * disTime);
                movesp.OnComplete(() =>
                {
                    // The row jumps to scale 1.6 as the climb ends, and the landing sequence
                    // brings it back to 1.
                    transform.DOScale(1.6f, 0.1f);
                });
            }
        }
        else
        {
            float y = transform.localPosition.y;
            transform.localPosition = new Vector3(0, y + 64f, 0);
            // The row at index i waits (8 - i) * disTime, so index 8 moves at once and rows nearer
            // the player follow.
            transform.DOLocalMoveY(y, disTime).SetDelay((8 - index) * disTime);
            Sequence move = DOTween.Sequence();
            move.AppendInterval((8 - index) * disTime);
            move.OnComplete(() =>
            {
                // The rank sound plays as each row starts to move.
                AudioManager.Instance.PlaySound(SoundName.Rank);
            });
        }


    }
}
