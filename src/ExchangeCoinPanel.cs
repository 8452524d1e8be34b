/*
 * Builds rows from the ExchangeCoinData ID list and shows them either in a page or in a standalone
 * panel. In each row the player can spend jewels for coins or, on type 2 rows, watch an ad for
 * jewels. Each row is spawned from the shared UI pool and filled by ExchangeCoinItem.Init, which
 * reads the row's type, hour count and jewel cost and works out the coin reward from the current
 * earn rate. Because that rate changes, the page refills rows in OnEnable and the panel refills
 * them in Show, pairing row i with ID i.
 */
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;
using TMPro;
using UnityEngine.UI;
public class ExchangeCoinItem : MonoBehaviour
{
    public Image icon;
    public Image rewardIcon;
    public TextMeshProUGUI title;
    public TextMeshProUGUI desc;
    public TextMeshProUGUI jewelCost;
    public TextMeshProUGUI coinGet;
    public GameObject adBtn;

    private int jewelCostNum;
    private int hourNum;
    private decimal coinGetNum;
    private int itemType;
    private string itemId;
    public void Init(string id)
    {
        itemId = id;
        itemType = ExchangeCoinData.Instance.GetType(id);
        hourNum = ExchangeCoinData.Instance.GetHour(id);
        decimal curEarnSpeed = CarHelper.Instance.GetCarEarnPerSecond();
        // The reward is the per-second earning times the seconds in hourNum hours. For example,
        // 2.5 per second with hourNum 2 gives 2.5 × 3600 × 2 = 18000 coins. The value is fixed
        // when Init runs, so a row must be initialised again to follow a new earn rate.
        coinGetNum = curEarnSpeed * 3600 * hourNum;
        jewelCostNum = ExchangeCoinData.Instance.GetJewelCost(id);
        icon.sprite = AtlasManager.Instance.GetSprite(AtlasType.UIAtlas,ExchangeCoinData.Instance.GetIcon(id));
        icon.SetNativeSize();
        title.text = LanguageData.Instance.GetText(ExchangeCoinData.Instance.GetTitle(id));
        title.fontSize = BuildSetting.Instance.languageType == LanguageType.English ? 30 : 36;
        desc.text = LanguageData.Instance.GetText(ExchangeCoinData.Instance.GetDesc(id));
        jewelCost.text = jewelCostNum.ToString();
        coinGet.text = Util.Format(coinGetNum);
        // Only type 2 rows get the ad button. Type 1 rows show the coin reward, and any other type
        // falls to the else branch with the jewel icon.
        adBtn.SetActive(itemType == 2);
        if (itemType == 1)
        {
            rewardIcon.sprite = AtlasManager.Instance.GetSprite(AtlasType.UIAtlas, "money");
        }
        else
        {
            rewardIcon.sprite = AtlasManager.Instance.GetSprite(AtlasType.UIAtlas, "jewel");
            // This overwrites the coin text set above, so a row that is not type 1 shows the jewel
            // cost as its reward amount, which is also the number of jewels the ad grants.
            coinGet.text = ExchangeCoinData.Instance.GetJewelCost(itemId).ToString();
        }
        rewardIcon.SetNativeSize();
        
    }

    private void VideoCallback(bool result, bool isLoadFail)
    {
        if (result)
        {
            PlayerData.Instance.Jewel += ExchangeCoinData.Instance.GetJewelCost(itemId);
            CollectInfoEvent.SendEvent(CollectEventType.AD_ExchangeJewel);
            // Uses ExchangeCoinPanel.Instance and its infoBar, which are set only by
            // ExchangeCoinPanel.Init, even when this row lives in ExchangeCoinPage.
            ExchangeCoinPanel.Instance.infoBar.PlayGetJewelAnimation(adBtn.transform.position);
        }
        else
        {
            if(isLoadFail)
            {
                TipsPanel.Instance.ShowTips("广告播放失败");
            }
        }
    }

    public void ExchangeOnClick()
    {
        // On success the jewels are spent and the coins computed at the last Init are granted.
        // With too few jewels nothing changes and only a tip is shown. The click sound plays in
        // both cases.
        if (PlayerData.Instance.Jewel >= jewelCostNum)
        {
            PlayerData.Instance.Jewel -= jewelCostNum;
            PlayerData.Instance.Coin += coinGetNum;
            PlayerData.Instance.SaveData();
            CollectInfoEvent.SendEvent(CollectEventType.BoostPrice, "Hours",hourNum.ToString());
            TipsPanel.Instance.ShowTips("购买成功");
        }
        else
        {
            TipsPanel.Instance.ShowTips(LanguageData.Instance.GetText("DiamondUnEnoug"));
        }
        AudioManager.Instance.PlaySound(SoundName.umenucl01);
    }

    public void AdBtnOnclick()
    {
        AdManager.Instance.PlayerAD(AdType.ExchangeJewel, VideoCallback);
        AudioManager.Instance.PlaySound(SoundName.umenucl01);
        CollectInfoEvent.SendEvent(CollectEventType.AD_ExchangeJewel_Click);
    }
}
public class ExchangeCoinPage : MonoBehaviour
{

    public Transform container;
    private SpawnPool uiPool;
    public void Init()
    {
        uiPool = PoolManager.Pools["UIPool"];
        List<string> IDList = ExchangeCoinData.Instance.GetIDList();
        for (int i = 0; i < IDList.Count; i++)
        {
            Transform item = uiPool.Spawn("ExchangeCoinItem");
            item.SetParent(container);
            item.localScale = Vector3.one;
            item.gameObject.SetActive(true);
            item.GetComponent<ExchangeCoinItem>().Init(IDList[i]);
        }
    }

    // Each time the page is shown, its rows (in ID-list order) take the current earning rate.
    void OnEnable()
    {
        List<string> IDList = ExchangeCoinData.Instance.GetIDList();
        for (int i = 0; i < container.childCount; i++)
        {
            // Indexes the ID list by child position, so it assumes the container holds exactly the
            // rows Init spawned, in the same order.
            container.GetChild(i).GetComponent<ExchangeCoinItem>().Init(IDList[i]);
        }
    }
}
public class ExchangeCoinPanel : BasePanel
{
    public static ExchangeCoinPanel Instance;
    public Transform container;
    [HideInInspector]
    public InfoBar infoBar;
    private SpawnPool uiPool;
    List<ExchangeCoinItem> itemList = new List<ExchangeCoinItem>();
    public override void Init()
    {
        Instance = this;
        infoBar = transform.GetComponentInChildren<InfoBar>();
        uiPool = PoolManager.Pools["UIPool"];
        List<string> IDList = ExchangeCoinData.Instance.GetIDList();
        for (int i = 0; i < IDList.Count; i++)
        {
            Transform item = uiPool.Spawn("ExchangeCoinItem");
            item.SetParent(container);
            // Panel rows are scaled to 0.9, while page rows keep a scale of one.
            item.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            item.gameObject.SetActive(true);
            // Kept so that Show can refresh row i with ID i.
            itemList.Add(item.GetComponent<ExchangeCoinItem>());
            item.GetComponent<ExchangeCoinItem>().Init(IDList[i]);
        }
    }

    public override void Show()
    {
        base.Show();
        List<string> IDList = ExchangeCoinData.Instance.GetIDList();
        for (int i = 0; i < IDList.Count; i++)
        {
            itemList[i].Init(IDList[i]);
        }
    }

    public void CloseOnClick()
    {
        UIManager.Instance.HidePanel();
        AudioManager.Instance.PlaySound(SoundName.umenucl01);
    }
}
