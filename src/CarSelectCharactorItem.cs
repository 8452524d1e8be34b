using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One character of CarSelectPanel's strip (spawned from UIPool); id = CharactorList index + 1.
/// </summary>
public class CarSelectCharactorItem : MonoBehaviour
{
    public Image icon;
    public GameObject lockGO;
    public GameObject selectGO;
    public GameObject useGO;
    public GameObject redPoint;

    public int charactorId { get; private set; }

    public void SetData(int id)
    {
        charactorId = id;
        icon.sprite = AtlasManager.Instance.GetSprite(AtlasType.UIAtlas, "role_" + id);
        icon.SetNativeSize();
        RefreshData();
    }

    public void RefreshData()
    {
        lockGO.SetActive(PlayerData.Instance.CharactorList[charactorId - 1] == 0);
        useGO.SetActive(charactorId == PlayerData.Instance.CurCharactorId);
        redPoint.SetActive(CheskShowRedPoint());
    }

    public void SetSelect(bool select)
    {
        selectGO.SetActive(select);
    }

    /// <summary>
    /// True for a locked character the player can buy now: coin price ("1") within Coin or gem
    /// price ("2") within Jewel.
    /// </summary>
    public bool CheskShowRedPoint()
    {
        if (PlayerData.Instance.CharactorList[charactorId - 1] != 0)
            return false;
        decimal num = RoleData.Instance.GetNum(charactorId);
        switch (RoleData.Instance.GetType(charactorId))
        {
            case "1":
                return num <= PlayerData.Instance.Coin;
            case "2":
                return num <= PlayerData.Instance.Jewel;
        }
        return false;
    }

    /// <summary>
    /// The character just put in use: marked and popped.
    /// </summary>
    public void SetShow()
    {
        useGO.SetActive(true);
        transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
        transform.DOScale(1f, 0.2f);
    }
}
