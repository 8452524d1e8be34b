/*
 * Drives a selection screen with two horizontally scrolling strips, one of cars and one of
 * characters, built from pooled items in Init. After a drag, each strip snaps to the item nearest
 * world x = 0. It tweens its ScrollRect to that item's normalized position and updates the
 * matching "show" id. A refresh then redraws the labels, buttons and item highlights. Selecting
 * writes the shown id back to PlayerData, while buying a character spends coins or jewels, or
 * plays an ad, before marking it owned in CharactorList. Coin and jewel change events recompute
 * the panel's red point through RedPointMgr.
 */
using System.Collections.Generic;
using DG.Tweening;
using PathologicalGames;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CarSelectPanel : BasePanel {
    /// <summary>
    /// Static handle set in Init so CharactorScrollRect can forward drag-end events; it points at
    /// whichever panel ran Init last.
    /// </summary>
    public static CarSelectPanel Instance;
    
    
    // 避免频繁实例化 List<CarSelectCharactorItem>
    public List<CarSelectCharactorItem> charactorItemList = new List<CarSelectCharactorItem>();
    /// <summary>
    /// 当前高亮显示的英雄ID
    /// </summary>
    public int curSelectCharactorId = 1;
    /// <summary>
    /// 当前显示 （详情）的英雄ID
    /// </summary>
    public int curShowCharactorId = 1;
    
    // 避免频繁实例化 List<CarSelectCarItem>
    public List<CarSelectCarItem> carItemList = new List<CarSelectCarItem>();
    /// <summary>
    /// 当前游戏车辆ID
    /// </summary>
    public int curCarId = 1;
    /// <summary>
    /// 当前车辆详情展示 ID
    /// </summary>
    public int curShowCarId = 1;
    private bool isFirstShowCar=true;
    
    /// <summary>
    /// Spacing between car items, also used to turn an index into a scroll offset, so InitCar's
    /// sizing and SetShowCarByIndex must use the same value.
    /// </summary>
    private float itemLen = 300;
    /// <summary>
    /// Half of rectWidth (360 vs 720), so the padding before the first item and after the last
    /// equals half the viewport width.
    /// </summary>
    private float initX=360;       // 选车场景中格子的偏移初始位置
    private float rectWidth=720;   // 滚动框矩形宽度
    /// <summary>
    /// Step between character items; it differs from itemLen, so the two strips convert index to
    /// offset with different numbers.
    /// </summary>
    private int charactorLen=320;    // 选框偏移量
    
    
    public Transform charactorItemContainer;  // 英雄列表容器
    public Transform carItemContainer;  // 车列表容器
    
    public ScrollRect carScrollRect;
    public ScrollRect charactorScrollRect;
    public TextMeshProUGUI carLvTxt;
    public TextMeshProUGUI carNameTxt;
    public TextMeshProUGUI unlockTxt;
    public TextMeshProUGUI carControlTxt;
    public GameObject curCarUseTipsGO;       // 当前使用车辆的图标
    public GameObject selectCarBtnGO;       // 用于设置当前高亮显示车辆
    public GameObject graySelectCarBtnGO;
    
    public GameObject carSelectPart;
    public GameObject charactorSelectPart;
    public GameObject charactorSelectBtn;
    public GameObject charactorUseBtn;
    public GameObject charactorBuyBtn;
    
    public GameObject redPoint;
    
    public Image btnIcon;
    public TextMeshProUGUI btnText;
    
    /// <summary>
    /// Fetched in Init before either list is built; every car and character item is spawned from
    /// it.
    /// </summary>
    private SpawnPool uiPool;

    private bool isRedPoint = false;
    /// <summary>
    /// Counts ad load failures since the panel was last shown; Show resets it to 0.
    /// </summary>
    private int adCount;
    /// <summary>
    /// 初始化车辆列表 并添加点击监听
    /// </summary>
    public override void Init() {
        Instance = this;
        base.Init();
        // Every currency change re-runs CheskRedPoint, since affordability of a locked character
        // can change with it.
        PlayerData.Instance.CoinChange += CoinChange;
        PlayerData.Instance.JewelChange += JewelChange;
        // The pool must exist before InitCar and InitCharactor spawn items, and both lists must be
        // filled before the info refreshes and CheskRedPoint iterate them.
        uiPool = PoolManager.Pools["UIPool"];
        PlayerData.Instance.GetPlayerInfo();
        InitCar();
        InitCharactor();
        SetShowCarInfo();
        SetShowCharactorInfo();
        
        CheskRedPoint();
    }
    
    public override void Show() {
        base.Show();
        
        adCount = 0;
        
        int curGameCarId=PlayerData.Instance.CurGameCarId;
        // Ids are 1-based and list indexes 0-based, so saved car id 3 scrolls to index 2; this
        // re-syncs the strip to the saved choice each time the panel opens.
        SetShowCarByIndex(curGameCarId-1);
        int curCharactorId = PlayerData.Instance.CurCharactorId;
        // Same id-to-index shift for the character strip, using the character saved in PlayerData.
        SetShowCharactorByIndex(curCharactorId-1);
    }

    /// <summary>
    /// 初始化车辆列表
    /// </summary>
    private void InitCar() {
        int carCount = CarData.Instance.GetDataRow();
        // Car ids run from 1 to carCount, one spawned item each, in order, so list index i holds
        // car id i+1.
        for (int i = 1; i <= carCount; i++) {
            Transform carTransform = uiPool.Spawn("CarSelectCarItem");
            carTransform.SetParent(carItemContainer);
            carTransform.gameObject.SetActive(true);
            // Example: i=1 sits at x 360, i=2 at 660, i=4 at 360+900 = 1260.
            carTransform.localPosition = new Vector3(initX+(i-1)*itemLen,0,0);
            CarSelectCarItem item = carTransform.GetComponent<CarSelectCarItem>();
            item.SetData(i);
            carItemList.Add(item);
        }
        // 以 滚动容器为中心 设置首尾部分空余的的偏移
        RectTransform transform = carItemContainer.GetComponent<RectTransform> ();
        Vector2 sizeDelta = transform.sizeDelta;
        // Width = (n-1)*300 + 720. Scrolling by (width - 720) = 300*(n-1) is what
        // SetShowCarByIndex divides by.
        transform.sizeDelta = new Vector2((carCount-1)*itemLen+2*initX,sizeDelta.y);
    }
    
    /// <summary>
    /// 车辆滚动事件结束后先获取中点x坐标最小那个元素，然后设置其为显示在中点位置
    /// </summary>
    public void CarScrollRectDragEnd() {
        int minDeltaIndex = 0;              // x坐标最小的元素索引
        float minDeltaX = int.MaxValue;     // x坐标最小值
        // Compares absolute world x, so items on either side of x = 0 weigh equally; on a tie the
        // earlier index wins because of the strict <, and an empty list still passes index 0.
        for (int i = 0; i < carItemList.Count; i++) {
            float deltaX = Mathf.Abs(carItemList[i].transform.position.x);
            if (deltaX < minDeltaX) {
                minDeltaX = deltaX;
                minDeltaIndex = i;
            }
        }
        
        SetShowCarByIndex(minDeltaIndex);
    }

    /// <summary>
    /// 设置当前展示车辆
    /// </summary>
    /// <param name="index"></param>
    private void SetShowCarByIndex(int index) {
        float localPositionX = -itemLen* index;
        Vector2 maxSize = carItemContainer.GetComponent<RectTransform> ().sizeDelta;
        // Maps the item offset to the scroll's 0..1 range. Example: with 10 cars the denominator
        // is 2700, so index 3 gives 900/2700 ≈ 0.33 and the last index gives 1.
        float normalized = Mathf.Abs(localPositionX)/(maxSize.x - rectWidth);
        // The tween animates a local copy over 0.2 s from the current position and pushes each
        // step into the ScrollRect in OnUpdate.
        float curPos = carScrollRect.horizontalNormalizedPosition;
        DOTween.To(()=> curPos, x=>curPos = x, normalized, 0.2f)
            .OnUpdate(() => {
                carScrollRect.horizontalNormalizedPosition = curPos;
            });

        // Set at once rather than when the tween ends, so the info refresh below already shows the
        // target car.
        curShowCarId = index + 1;
        
        SetShowCarInfo();
    }

    /// <summary>
    /// 设置车辆展示显示 边框 信息
    /// </summary>
    public void SetShowCarInfo() {
        // Level and control bonus derive from the id alone: id 4 shows "lv4" and 4*5 = 20
        // formatted into the CarOperate text followed by "%".
        carLvTxt.text = "lv" + curShowCarId;
        string str = LanguageData.Instance.GetText("CarOperate")+"%";
        carControlTxt.text = string.Format(str,curShowCarId*5);
        
        string carName = CarData.Instance.GetName(curShowCarId.ToString());
        string text = LanguageData.Instance.GetText(carName);
        carNameTxt.text = text;
        
        // Re-read from PlayerData so the in-use tag follows the saved car, not the highlighted
        // one.
        curCarId = PlayerData.Instance.CurGameCarId;
        bool isShowCurCarUse = curShowCarId == curCarId;
        curCarUseTipsGO.SetActive(isShowCurCarUse);     // 切换当前车辆标志的显示隐藏
        
        // The active select button shows only when the displayed car is not the one in use;
        // otherwise the gray button takes its place.
        selectCarBtnGO.SetActive(!isShowCurCarUse);
        graySelectCarBtnGO.SetActive(isShowCurCarUse);
        // Each item is refreshed, and only the item whose carId equals curShowCarId is marked
        // selected.
        for (int i = 0; i < carItemList.Count; i++) {
            carItemList[i].RefreshData();
            if (carItemList[i].carId == curShowCarId) {
                carItemList[i].SetSelect(true);
            }
            else {
                carItemList[i].SetSelect(false);
            }
        }
    }

    /// <summary>
    /// 初始化英雄列表
    /// </summary>
    private void InitCharactor() {
        // The count follows the length of PlayerData.CharactorList, so character ids 1..Length map
        // to its slots id-1.
        int charactorCount = PlayerData.Instance.CharactorList.Length;
        for (int i = 1; i <= charactorCount; i++) {
            Transform charactorTransform = uiPool.Spawn("CarSelectCharactorItem");
            charactorTransform.SetParent(charactorItemContainer);
            charactorTransform.gameObject.SetActive(true);
            // Example: i=2 sits at 360+320 = 680.
            charactorTransform.localPosition = new Vector3(initX+(i-1)*charactorLen,0,0);
            CarSelectCharactorItem item = charactorTransform.GetComponent<CarSelectCharactorItem>();
            item.SetData(i);
            charactorItemList.Add(item);
        }
        // 以 滚动容器为中心 设置首尾部分空余的的偏移
        RectTransform transform = charactorItemContainer.GetComponent<RectTransform> ();
        Vector2 sizeDelta = transform.sizeDelta;
        // Padded with 2*initX like the car strip, while its items step by 320.
        transform.sizeDelta = new Vector2((charactorCount-1)*charactorLen+2*initX,sizeDelta.y);
    }
    
    /// <summary>
    /// 英雄滚动事件结束后先获取中点x坐标最小那个元素，然后设置其为显示在中点位置
    /// </summary>
    public void CharactoerScrollRectDragEnd() {
        int minDeltaIndex = 0;              // x坐标最小的元素索引
        float minDeltaX = int.MaxValue;     // x坐标最小值
        // Same nearest-to-x = 0 search as the car strip, with ties going to the earlier index.
        for (int i = 0; i < charactorItemList.Count; i++) {
            float deltaX = Mathf.Abs(charactorItemList[i].transform.position.x);
            if (deltaX < minDeltaX) {
                minDeltaX = deltaX;
                minDeltaIndex = i;
            }
        }
        
        SetShowCharactorByIndex(minDeltaIndex);
    }

    /// <summary>
    /// 设置当前展示英雄
    /// </summary>
    /// <param name="index"></param>
    private void SetShowCharactorByIndex(int index) {
        float localPositionX = -charactorLen* index;
        Vector2 maxSize = charactorItemContainer.GetComponent<RectTransform> ().sizeDelta;
        // With 5 characters the width is 4*320+720 = 2000 and the denominator 1280, so index 4
        // gives 1280/1280 = 1 and index 2 gives 0.5.
        float normalized = Mathf.Abs(localPositionX)/(maxSize.x - rectWidth);
        float curPos = charactorScrollRect.horizontalNormalizedPosition;
        DOTween.To(()=> curPos, x=>curPos = x, normalized, 0.2f)
            .OnUpdate(() => {
                charactorScrollRect.horizontalNormalizedPosition = curPos;
            });
        // Only the highlighted id changes here; curShowCharactorId is re-read from PlayerData
        // inside SetShowCharactorInfo.
        curSelectCharactorId = index + 1;
        SetShowCharactorInfo();
    }
    
    /// <summary>
    /// 设置英雄展示显示 信息
    /// </summary>
    public void SetShowCharactorInfo() {
        // A slot holding 0 means the character is locked; the unlock paths in this class set it to
        // 1.
        int[] charactorList = PlayerData.Instance.CharactorList;
        curShowCharactorId = PlayerData.Instance.CurCharactorId;
        // True when the highlighted character is the one currently in use.
        bool isShowCurCarUse = curSelectCharactorId == curShowCharactorId;
        if (charactorList[curSelectCharactorId-1] == 0) {
            charactorBuyBtn.SetActive(true);
            charactorSelectBtn.SetActive(false);
            charactorUseBtn.SetActive(false);
            unlockTxt.text = LanguageData.Instance.GetText(RoleData.Instance.GetDesc(curSelectCharactorId));

            string type = RoleData.Instance.GetType(curSelectCharactorId);
            // The RoleData type chooses the unlock cost shown: "1" coins, "2" jewels, "3" a video
            // ad, "4" sign-in, which also hides the buy button again; any other value leaves icon
            // and text as they were.
            switch (type) {
                case "1":
                    btnIcon.sprite = AtlasManager.Instance.GetSprite(AtlasType.UIAtlas, "money");
                    btnText.text = Util.Format(RoleData.Instance.GetNum(curSelectCharactorId));
                    break;
                case "2":
                    btnIcon.sprite = AtlasManager.Instance.GetSprite(AtlasType.UIAtlas, "jewel");
                    btnText.text = Util.Format(RoleData.Instance.GetNum(curSelectCharactorId));
                    break;
                case "3":
                    btnIcon.sprite = AtlasManager.Instance.GetSprite(AtlasType.UIAtlas, "video");
                    btnText.text = LanguageData.Instance.GetText("Video");
                    break;
                case "4":
                    btnIcon.sprite = AtlasManager.Instance.GetSprite(AtlasType.UIAtlas, "icon_sign");
                    btnText.text = LanguageData.Instance.GetText("SignUnlock");
                    charactorBuyBtn.SetActive(false);
                    break;
            };
            unlockTxt.transform.gameObject.SetActive(true);
            
            // Uses the highlighted item's own check, while CheskRedPoint covers all items.
            redPoint.SetActive(charactorItemList[curSelectCharactorId-1].CheskShowRedPoint());
        }
        else {
            charactorBuyBtn.SetActive(false);
            // Owned: the select button appears if not in use, otherwise the use button plus the
            // "curUse" text.
            charactorSelectBtn.SetActive(!isShowCurCarUse);
            charactorUseBtn.SetActive(isShowCurCarUse);
            unlockTxt.transform.gameObject.SetActive(isShowCurCarUse);
            unlockTxt.text = LanguageData.Instance.GetText("curUse");
        }
        for (int i = 0; i < charactorItemList.Count; i++) {
            charactorItemList[i].RefreshData();
            if (charactorItemList[i].charactorId == curSelectCharactorId) {
                charactorItemList[i].SetSelect(true);
            }
            else {
                charactorItemList[i].SetSelect(false);
            }
        }
    }

    /// <summary>
    /// 检查红点
    /// </summary>
    private void CheskRedPoint() {
        // A single item reporting true is enough to add the panel's red point; with none it is
        // removed.
        isRedPoint = false;
        foreach (var item in charactorItemList) {
            if (item.CheskShowRedPoint()) {
                isRedPoint = true;
            }
        }
        if (isRedPoint) {
            RedPointMgr.Instance.AddRedPoint(PanelType.CarSelectPanel);
        }
        else {
            RedPointMgr.Instance.RemoveRedPoint(PanelType.CarSelectPanel);
        }
    }
    
    private void CoinChange(decimal coin) {
        CheskRedPoint();
    }
    private void JewelChange(int jewel) {
        CheskRedPoint();
    }

    public void CloseClick() {
        // Turns this panel's UIPanelTween back on, since SceneOnclick switches it off before
        // leaving for the scene panel.
        transform.GetComponent<UIPanelTween>().TweenEnabled = true;
        UIManager.Instance.ShowPanel(PanelType.MainPanel);
        AudioManager.Instance.PlaySound(SoundName.umenucl01);
    }

    public void SelectCarOnClick() {
        AudioManager.Instance.PlaySound(SoundName.umenucl01);
        // Cars with an id above MaxCarId are locked; a tip is shown and the saved car stays
        // unchanged.
        if (curShowCarId > PlayerData.Instance.MaxCarId) {
            TipsPanel.Instance.ShowTips(LanguageData.Instance.GetText("BikeLock"));
            return;
        }

        PlayerData.Instance.CurGameCarId = curShowCarId;
        SetShowCarInfo();
        
    }

    public void CarSelectPartOnclick() {
        AudioManager.Instance.PlaySound(SoundName.umenucl01);
        carSelectPart.SetActive(true);
        charactorSelectPart.SetActive(false);
    }

    public void charactorSelectPartOnclick() {
        AudioManager.Instance.PlaySound(SoundName.umenucl01);
        carSelectPart.SetActive(false);
        charactorSelectPart.SetActive(true);
    }
    
    public void SceneOnclick() {
        AudioManager.Instance.PlaySound(SoundName.umenucl01);
        SelectScenePanel.Instance.transform.GetComponent<UIPanelTween>().TweenEnabled = false;
        transform.GetComponent<UIPanelTween>().TweenEnabled = false;
        UIManager.Instance.ShowPanel(PanelType.SelectScenePanel);
    }

    public void SelectCharactorOnClick() {
        AudioManager.Instance.PlaySound(SoundName.umenucl01);
        // No ownership check here; SetShowCharactorInfo shows the select button only for owned
        // characters.
        PlayerData.Instance.CurCharactorId = curSelectCharactorId;
        charactorItemList[curSelectCharactorId - 1].SetShow();
        SetShowCharactorInfo();
    }

    public void BuyCharactorOnclick() {
        AudioManager.Instance.PlaySound(SoundName.umenucl01);
        string type = RoleData.Instance.GetType(curSelectCharactorId);
        // The array is changed in place and then assigned back to CharactorList in each unlock
        // branch.
        int[] charactorList = PlayerData.Instance.CharactorList;
        
        switch (type) {
            case "1":
                decimal coin = RoleData.Instance.GetNum(curSelectCharactorId);
                // Coins are compared as decimal; Jewel is an int, so in the jewel branch the cost
                // is cast with (int) when deducted.
                if (PlayerData.Instance.Coin >= coin) {
                    PlayerData.Instance.Coin -= coin;
                    charactorList[curSelectCharactorId - 1] = 1;
                    PlayerData.Instance.CharactorList = charactorList;
                    SetShowCharactorInfo();
                    CollectInfoEvent.SendEvent(CollectEventType.RoleUnlock, "RoleId", curSelectCharactorId.ToString());
                }
                else {
                    TipsPanel.Instance.ShowTips(LanguageData.Instance.GetText("coinEnough"));
                }
                break;
            case "2":
                decimal jewel = RoleData.Instance.GetNum(curSelectCharactorId);
                if (PlayerData.Instance.Jewel >= jewel) {
                    PlayerData.Instance.Jewel -= (int)jewel;
                    charactorList[curSelectCharactorId - 1] = 1;
                    PlayerData.Instance.CharactorList = charactorList;
                    SetShowCharactorInfo();
                    CollectInfoEvent.SendEvent(CollectEventType.RoleUnlock, "RoleId", curSelectCharactorId.ToString());
                }
                else {
                    TipsPanel.Instance.ShowTips(LanguageData.Instance.GetText("DiamondUnEnoug"));
                }
                break;
            case "3":
                // The unlock happens later, in VideoCallback, once the ad reports its result.
                AdManager.Instance.PlayerAD(AdType.UnlockCharactor, VideoCallback);
                break;
            // Sign-in characters cannot be bought here; the buy button is hidden for this type
            // anyway.
            case "4":
                
                break;
        }
    }
    
    /// <summary>
    /// A completed ad unlocks the highlighted character and reports RoleUnlock. A load failure
    /// increments adCount, and from the second failure since Show the method calls itself with
    /// result true, so the character unlocks without an ad.
    /// </summary>
    private void VideoCallback(bool result,bool isLoadFail) {
        if (result) {
            int[] charactorList = PlayerData.Instance.CharactorList;
            charactorList[curSelectCharactorId - 1] = 1;
            PlayerData.Instance.CharactorList = charactorList;
            SetShowCharactorInfo();
            CollectInfoEvent.SendEvent(CollectEventType.RoleUnlock, "RoleId", curSelectCharactorId.ToString());
        }
        else if(isLoadFail) {
            adCount++;
            if (adCount > 1) {
                VideoCallback(true,true);
            }
        }
    }
}
