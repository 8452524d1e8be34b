/*
 * Drives the main menu. It mirrors the player's currency, level, experience and earning bonuses
 * into labels, runs two saved cooldowns, keeps a quick-buy price for the best value car, and sends
 * button clicks to other panels or into a race. Init registers handlers on PlayerData change
 * events and EventManager names, then calls them with current values so the labels are filled
 * before any change arrives. The rotate tip and distance ticket cooldowns are second counts in
 * PlayerData; time spent in a race or offline is taken off them, and one-second repeating invokes,
 * started and stopped by the change handlers, count them down. A flying box appears and hides on a
 * fixed 50 second cycle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using System;

public class MainPanel : BasePanel
{
    /// <summary>
    /// Set in Init; other panels reach this menu through it.
    /// </summary>
    public static MainPanel Instance;

    //按钮上的
    public TextMeshProUGUI coinText;
    public TextMeshProUGUI speedText;
    public TextMeshProUGUI jewelText;
    public TextMeshProUGUI playerLevelText;
    public TextMeshProUGUI earnPercentText;
    public TextMeshProUGUI earnSpeedText;

    public TextMeshProUGUI carText;
    public TextMeshProUGUI earnCoinSpeedText;
    public TextMeshProUGUI ticketCountTxt;
    public TextMeshProUGUI distanceTxt;
    public TextMeshProUGUI allSpeedTxt;
    public SeatPanel seatPanel;
    public Image carImage;
    public Image levelImage;
    public Image distanceBtnImage;

    public Transform distanceBtnLockTrans;
    public Transform distanceBtnUnLockTrans;
    public GameObject flyBoxGO;
    public GameObject tipGO;
    public GameObject shopFreePoint;
    public GameObject levelTip;
    
    
    public Text nameText;

    public TextMeshProUGUI rotateTimeText;
    public TextMeshProUGUI rotateTipDesc;
    public GameObject rotateMask;
    public GameObject rotateTime;
    public GameObject btnDelete;
    
    public GameObject ticketTimePart;
    public GameObject ticketCountPart;
    public TextMeshProUGUI ticketTimeText;

    public Image levelBtnImage;
    public GameObject levelBtnPs;

    public GameObject rotateTipIcon1;
    public GameObject rotateTipIcon2;

    /// <summary>
    /// Car id and price chosen by MostEffectiveCarChange; CarOnClick charges exactly this cached
    /// price.
    /// </summary>
    private int effectCarId;
    private decimal effectCarCost;
    private bool isShowLeft;

    /// <summary>
    /// True while the flying box is shown; CheckFlyBox toggles on it.
    /// </summary>
    private bool isFlyBox;

    /// <summary>
    /// Both bonuses are stored as percentages, where 100 means no bonus, and they are summed for
    /// the combined bonus label.
    /// </summary>
    private float earnCoinSpeed;
    private float EarnCoinPercent;

    /// <summary>
    /// False when the automatic panel shown on entry took the screen, which holds back the guides.
    /// </summary>
    private bool canShowGuide;

    public override void Init()
    {
        Instance = this;
        base.Init();//初始化的时候会调用这些方法
        
        PlayerData.Instance.CoinChange += CoinChange;
        PlayerData.Instance.JewelChange += JewelChange;
        PlayerData.Instance.EarnCoinPercentChange += EarnCoinPercentChange;
        PlayerData.Instance.EarnCoinSpeedChange += EarnCoinSpeedChange;
        PlayerData.Instance.PlayerLevelChange += PlayerLevelChange;

        PlayerData.Instance.ExpChange += ExpChange;

        PlayerData.Instance.EarnCoinSpeedTimeChange += EarnCoinSpeedTimeChange;

        PlayerData.Instance.RotateTipTSChange += RotateTipTSChange;
        PlayerData.Instance.TicketTSChange += TicketTSChange;
        //金币飙升倍率
        EventManager.Add("EarnCoinSpeed", SpeedChange);
        // Triggered right after registering so the speed label is filled at start.
        EventManager.Trigger("EarnCoinSpeed");

        //最具有性价比的车
        EventManager.Add("MostEffectiveCar", MostEffectiveCarChange);

        EventManager.Add("SetRotateTipTime", SetRotateTipTime);
        // Takes offline time off once and starts the one-second rotate tip tick.
        EventManager.Trigger("SetRotateTipTime");
        
        EventManager.Add("SetDistanceTicketTime", SetDistanceTicketTime);
        // Grants the ticket if the cooldown is over; otherwise takes offline time off, then draws
        // the distance button.
        EventManager.Trigger("SetDistanceTicketTime");

        CoinChange(PlayerData.Instance.Coin);
        JewelChange(PlayerData.Instance.Jewel);
        ExpChange(PlayerData.Instance.Exp);
        // Percent and speed arrive as multipliers with 1 as the base. The percent label written
        // here still has earnCoinSpeed at 0; the speed call below rewrites it with both values.
        EarnCoinPercentChange(1+PlayerData.Instance.TurnEarnCoinPercent +PlayerData.Instance.ShopEarnCoinPercent);
        EarnCoinSpeedChange(1+ PlayerData.Instance.EarnCoinSpeed);
        PlayerLevelChange(PlayerData.Instance.PlayerLevel);
        EarnCoinSpeedTimeChange(PlayerData.Instance.EarnCoinSpeedTime);
        seatPanel.Init();
        
        flyBoxGO.SetActive(false);
        
        // The first call comes after 50 seconds and then every 50 seconds; CheckFlyBox alternates,
        // so the box is shown for 50 seconds and then hidden for 50.
        InvokeRepeating("CheckFlyBox",50,50);
        
        shopFreePoint.SetActive(false);

        // GameTS is set when a race starts. The seconds spent away are taken off the
        // cooldowns, floored at 0, and then it is cleared so they are only taken off once.
        if (PlayerData.Instance.GameTS !=0)
        {
            int time = (int) (Util.DateTime2TimeStamp(System.DateTime.Now) - PlayerData.Instance.GameTS);
            int rotate = PlayerData.Instance.RotateTipTS - time;
            PlayerData.Instance.RotateTipTS = rotate > 0 ? rotate : 0;

            // Only a race in mode 0 also counts toward the ticket cooldown.
            if (PlayerData.Instance.GameMode == 0)
            {
                int ts = PlayerData.Instance.TicketTS - time;
                PlayerData.Instance.TicketTS = ts > 0 ? ts : 0;
            }
            
            
            PlayerData.Instance.GameTS = 0;
        }
        AudioManager.Instance.StopMusic();
        AudioManager.Instance.PlayMusic(MusicName.BGM1);//播放背景音乐
        
        // The build setting's test type picks between two level button icons.
        string iconName = BuildSetting.Instance.LevelBtnTpye == TestType.A?"btnwj":"btnwj-2";

        levelBtnImage.sprite =
            AtlasManager.Instance.GetSprite(AtlasType.UIAtlas, iconName);

        rotateTipDesc.fontSize = BuildSetting.Instance.languageType == LanguageType.English ? 20 : 27;
        // The localized text marks line breaks with the two characters /n, which are turned into
        // real newlines here.
        rotateTipDesc.text = LanguageData.Instance.GetText("Indicator/Disc").Replace("/n","\n");

        rotateTipIcon1.SetActive(BuildSetting.Instance.RotateTipTpye == TestType.A);
        rotateTipIcon2.SetActive(BuildSetting.Instance.RotateTipTpye == TestType.B);
    }

    /// <summary>
    /// Restarts the shop tip: it stops the tip's tweens, hides it and drops any pending
    /// ShowShopTip, so a second call moves the delay instead of adding a second show.
    /// </summary>
    public void InvokeShopTip(float seconds)
    {
        shopFreePoint.transform.DOKill();
        shopFreePoint.SetActive(false);
        CancelInvoke("ShowShopTip");
        Invoke("ShowShopTip",seconds);
    }

    /// <summary>
    /// Shows the free point and sends MaxCarIdChange again with the current max car id.
    /// </summary>
    void ShowShopTip()
    {
        shopFreePoint.SetActive(true);
        EventManager.Trigger("MaxCarIdChange", PlayerData.Instance.MaxCarId);
    }

    /// <summary>
    /// Takes seconds spent offline off the rotate tip cooldown, floored at 0. Example: 300 left and
    /// 120 offline leaves 180; 400 offline leaves 0. The tick is cancelled before it restarts so
    /// two repeats never run together, which would take off two seconds per second.
    /// </summary>
    private void SetRotateTipTime()
    {
        if (PlayerData.Instance.OfflineTS != 0)
        {
            int time = (int) (Util.DateTime2TimeStamp(System.DateTime.Now) - PlayerData.Instance.OfflineTS);
            int total = PlayerData.Instance.RotateTipTS - time;
            PlayerData.Instance.RotateTipTS = total > 0 ? total : 0;
        }
        CancelInvoke("RecoverRotateTipTime");
        InvokeRepeating("RecoverRotateTipTime", 0f, 1);
    }
    /// <summary>
    /// Handler for RotateTipTS changes. A positive count shows the remaining time and makes sure
    /// one tick runs. Zero shows the mask with the add-time text and stops the tick, so
    /// RecoverRotateTipTime needs no stop of its own.
    /// </summary>
    private void RotateTipTSChange(int time)
    {
        if (time>0)
        {
            rotateMask.SetActive(false);
            rotateTimeText.text = Util.SecondsToTimeStr(time);
            if (!IsInvoking("RecoverRotateTipTime"))
            {
                InvokeRepeating("RecoverRotateTipTime", 0f, 1);
            }
        }
        else
        {
            rotateTimeText.text =LanguageData.Instance.GetText("AddTime");
            rotateMask.SetActive(true);
            CancelInvoke("RecoverRotateTipTime");
        }
    }
    /// <summary>
    /// One tick; clamped so the cooldown never goes below 0.
    /// </summary>
    void RecoverRotateTipTime()
    {
        PlayerData.Instance.RotateTipTS -= 1;
        if (PlayerData.Instance.RotateTipTS < 0)
        {
            PlayerData.Instance.RotateTipTS = 0;
        }
    }

    /// <summary>
    /// Distance mode opens at player level 8; below that the button is grey and the locked part
    /// shows. At or above level 8, a held ticket shows the count part; otherwise the timer part
    /// shows and the ticket tick starts if none is running.
    /// </summary>
    void SetDistanceBtn()
    {
        if (PlayerData.Instance.PlayerLevel >= 8)
        {
            distanceBtnImage.sprite = AtlasManager.Instance.GetSprite(AtlasType.UIAtlas,
                "btn_lan");
            if (PlayerData.Instance.TicketCount >= 1)
            {
                ticketCountPart.SetActive(true);
                ticketTimePart.SetActive(false);
            }
            else
            {
                ticketCountPart.SetActive(false);
                ticketTimePart.SetActive(true);
                
                if (!IsInvoking("RecoverDistanceTicketTime"))
                {
                    InvokeRepeating("RecoverDistanceTicketTime", 0f, 1);
                }
            }

            string strStartTransform = LanguageData.Instance.GetText("Dis");
            distanceTxt.text = string.Format(strStartTransform, PlayerData.Instance.MaxDistance.ToString());
            distanceBtnLockTrans.gameObject.SetActive(false);
            distanceBtnUnLockTrans.gameObject.SetActive(true);
        }
        else
        {
            distanceBtnImage.sprite = AtlasManager.Instance.GetSprite(AtlasType.UIAtlas,
                "btn_hui2");
            distanceBtnLockTrans.gameObject.SetActive(true);
            distanceBtnUnLockTrans.gameObject.SetActive(false);
        }
    }
    
    /// <summary>
    /// An expired cooldown sets the ticket and returns early without redrawing the button.
    /// Otherwise offline time is taken off, floored at 0: a positive remainder restarts the tick,
    /// and 0 grants the ticket. With no offline stamp nothing is taken off, and SetDistanceBtn
    /// starts the tick when no ticket is held.
    /// </summary>
    private void SetDistanceTicketTime()
    {
        if (PlayerData.Instance.TicketTS <= 0)
        {
            PlayerData.Instance.TicketCount = 1;
            return;
        }
        if (PlayerData.Instance.OfflineTS != 0)
        {
            int time = (int) (Util.DateTime2TimeStamp(System.DateTime.Now) - PlayerData.Instance.OfflineTS);
            int total = PlayerData.Instance.TicketTS - time;
            PlayerData.Instance.TicketTS = total > 0 ? total : 0;
           
            
            if (total > 0)
            {
                CancelInvoke("RecoverDistanceTicketTime");
                InvokeRepeating("RecoverDistanceTicketTime", 0f, 1);
            }
            else
            {
                PlayerData.Instance.TicketCount = 1;
            }
        }
        
        SetDistanceBtn();
    }
    
    /// <summary>
    /// A positive count shows the remaining time and makes sure one tick runs; 0 switches back to
    /// the ticket count part and stops the tick.
    /// </summary>
    private void TicketTSChange(int time)
    {
        if (time>0)
        {
            ticketTimeText.text = Util.SecondsToTimeStr(time);
            if (!IsInvoking("RecoverDistanceTicketTime"))
            {
                InvokeRepeating("RecoverDistanceTicketTime", 0f, 1);
            }
        }
        else
        {
            ticketCountPart.SetActive(true);
            ticketTimePart.SetActive(false);
            CancelInvoke("RecoverDistanceTicketTime");
        }
    }
    /// <summary>
    /// Counts down by one. At 0 the ticket count is set to 1 rather than raised, so at most one
    /// ticket is held, and the tick stops itself.
    /// </summary>
    void RecoverDistanceTicketTime()
    {
        PlayerData.Instance.TicketTS -= 1;
        if (PlayerData.Instance.TicketTS <= 0)
        {
            PlayerData.Instance.TicketCount = 1;
            PlayerData.Instance.TicketTS = 0;
            CancelInvoke("RecoverDistanceTicketTime");
        }
    }
    void CheckFlyBox()
    {
        if (isFlyBox)
        {
            HideFlyBox();
        }
        else
        {
            ShowFlyBox();
        }
    }

    /// <summary>
    /// Old tweens are killed before new ones start, so restarts don't pile up. The box starts at
    /// (-310, 245) and moves to x 330 over 3 seconds and back, forever. A second tween moves it by
    /// 90 on y from where it is over 2 seconds and back, so both axes move at once.
    /// </summary>
    void ShowFlyBox()
    {
        isFlyBox = true;
        flyBoxGO.SetActive(true);
        
        flyBoxGO.transform.DOKill();
        flyBoxGO.transform.localPosition = new Vector3(-310,245,0);
        flyBoxGO.transform.DOLocalMoveX(330,3).SetLoops(-1,LoopType.Yoyo);
        
         flyBoxGO.transform.DOLocalMoveY(90,2).SetRelative().SetLoops(-1,LoopType.Yoyo).SetEase(Ease.OutBack);

    }
    
    /// <summary>
    /// Stops the tweens as well as hiding, so the box does not keep moving while inactive.
    /// </summary>
    void HideFlyBox()
    {
        isFlyBox = false;
        flyBoxGO.SetActive(false);
        flyBoxGO.transform.DOKill();
    }

    public override void Show()
    {
        base.Show();

        seatPanel.Show();
        StartCoroutine(IEDeleyShowAutoPanel());
        PlayerData.Instance.showCarID = 0;
        nameText.text = PlayerData.Instance.UserName;
        // Started by name so HideLevelBtnPs can stop it by name.
        StartCoroutine("IEDeleyShowLevelBtnPs");
    }


    /// <summary>
    /// Waits until the end of the frame before opening the automatic panel. Guides run only when
    /// that call returned false, and only at an exact player level: 6 or 4 by test type for the
    /// character guide, 8 for the distance guide, each only if not yet finished.
    /// </summary>
    IEnumerator IEDeleyShowAutoPanel()
    {
        yield return new WaitForEndOfFrame();
        canShowGuide = !AutoShowPanel.Instance.ShowPanel();
        TipsPanel.Instance.CheckShowHint();
        int step = BuildSetting.Instance.CharactorGuideTpye == TestType.A ? 6 : 4;
        //人物引导
        if (PlayerData.Instance.PlayerLevel == step 
            && !PlayerData.Instance.IsFinishCharacterGuide && canShowGuide)
        {
            GuidePanel.Instance.CharactorGuide();
        }

        //无尽挑战引导
        if (PlayerData.Instance.PlayerLevel == 8 && !PlayerData.Instance.IsDistaneGameGuide && canShowGuide)
        {
            GuidePanel.Instance.DistanceGameGuide();
        }
    }

    IEnumerator IEDeleyShowLevelBtnPs()
    {
        yield return new WaitForSeconds(0.5f);
        levelBtnPs.SetActive(true);
    }

    public override void Hide()
    {
       base.Hide();
       HideLevelBtnPs();
    }

    /// <summary>
    /// Stops the pending delayed show, so a hide within the half second is not undone.
    /// </summary>
    public void HideLevelBtnPs()
    {
        StopCoroutine("IEDeleyShowLevelBtnPs");
        levelBtnPs.SetActive(false);
    }
    void SpeedChange()
    {
        string content = LanguageData.Instance.GetText("speedDesc");
        speedText.text = Util.Format(CarHelper.Instance.GetCarEarnSpeed()) + content;
    }
    void CoinChange(decimal coin)
    {
        coinText.text = Util.Format(coin);
    }

    void JewelChange(int jewel)
    {
        jewelText.text = Util.IntFormat(jewel);
    }
    
    /// <summary>
    /// Levels up when experience reaches the requirement and carries the surplus: 130 of 120 gives
    /// one more level with 10 left. Below the requirement, the bar fills by the ratio, for example
    /// 30 of 120 gives 0.25; the float cast keeps the ratio from being cut to 0.
    /// </summary>
    void ExpChange(int exp)
    {
        int levelUpExp = UserLevelData.Instance.GetLevelUpExp(PlayerData.Instance.PlayerLevel);

        if (exp >= levelUpExp)
        {
            PlayerData.Instance.PlayerLevel += 1;
            PlayerData.Instance.Exp -= levelUpExp;
            UIManager.Instance.ShowPanel(PanelType.LevelUpgradePanel);
        }
        else
        {
            levelImage.fillAmount = (float)exp  / levelUpExp;
        }
    }
    /// <summary>
    /// Stores the multiplier as a percentage and triggers EarnCoinSpeed so the speed text is
    /// recomputed. The label shows both bonuses above the base: 1.2 and 1.5 become 120 and 150,
    /// shown as 170.
    /// </summary>
    void EarnCoinPercentChange(float percent)
    {
        EarnCoinPercent = percent * 100;
        EventManager.Trigger("EarnCoinSpeed");
        
        string content = LanguageData.Instance.GetText("BonusNums")+"%";
        allSpeedTxt.text = string.Format(content, EarnCoinPercent + earnCoinSpeed -100);
    }

    /// <summary>
    /// Same as EarnCoinPercentChange for the speed multiplier, and the label uses the same sum.
    /// </summary>
    void EarnCoinSpeedChange(float speed)
    {
        earnCoinSpeed = speed * 100;
        EventManager.Trigger("EarnCoinSpeed");
        
        string content = LanguageData.Instance.GetText("BonusNums")+"%";
        allSpeedTxt.text = string.Format(content, EarnCoinPercent + earnCoinSpeed -100);
    }
    
    void EarnCoinSpeedTimeChange(float second)
    {
        earnCoinSpeedText.text = Util.Seconds2Minute(second);
    }

    /// <summary>
    /// A new level can change the best value car and the level 8 distance gate, so both are
    /// refreshed.
    /// </summary>
    void PlayerLevelChange(int playerLevel)
    {
        playerLevelText.text = playerLevel.ToString();
        EventManager.Trigger("MostEffectiveCar");
        SetDistanceBtn();
    }
    
    //获取性价比最好的车
    void MostEffectiveCarChange()
    {
        // Caches the best value car's id and current price and shows them on the quick-buy button.
        effectCarId = GetMostCostEffectiveCar();
        effectCarCost = GetShopPrice(effectCarId);
        carText.text = Util.Format(effectCarCost);
        carImage.sprite = AtlasManager.Instance.GetSprite(AtlasType.CarAtlas, effectCarId.ToString());
        carImage.SetNativeSize();
    }
    
    /// <summary>
    /// The price grows by factor k with each car of this id bought, then the discount fraction is
    /// taken off. Example: base 100, k 1.2, two bought and discount 0.1 give 100 * 1.44 * 0.9 =
    /// 129.6. Mathf.Pow works in float before the cast to decimal.
    /// </summary>
    decimal GetShopPrice(int carId)
    {
        decimal baseGold = CarData.Instance.GetBuyGold(carId);
        float k = CarData.Instance.GetAddGold(carId);
        int count = PlayerData.Instance.GetBuyCount(carId);

        //获取购买优惠的金额
        return baseGold * (decimal)Mathf.Pow(k, count) *(decimal.One -(decimal)PlayerData.Instance.BuyCarDiscount);
    }

    //获取性价比最高的车
    int GetMostCostEffectiveCar()
    {
        // Looks at up to five cars, from this id down by four and floored at 1, and picks the
        // lowest price per earning. The start value long.MaxValue is replaced by the first car;
        // because the test is strictly less-than, a tie keeps the lower id. Example: id 3 checks
        // cars 1 to 3.
        int maxLevelCarId = CarData.Instance.GetUnLockBuyGoldLevel(PlayerData.Instance.MaxCarId);

        int minLevelCarId = Mathf.Max(maxLevelCarId - 4, 1);
        int minLevelCostEffectiveCarId = minLevelCarId;
        decimal minShopPriceEarnSpeedRate = new decimal(long.MaxValue);
        for (int i = minLevelCarId; i <= maxLevelCarId; i++)
        {
            decimal shopPrice = GetShopPrice(i);
            decimal oneCarEarn = CarHelper.Instance.GetCarEarn(i);
            decimal rate = shopPrice / oneCarEarn;

            if (rate < minShopPriceEarnSpeedRate)
            {
                minShopPriceEarnSpeedRate = rate;

                minLevelCostEffectiveCarId = i;
            }
        }

        return minLevelCostEffectiveCarId;
    }
    
    /// <summary>
    /// 商店按钮点击
    /// </summary>
    public void ShopOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.umenucl01);
        UIManager.Instance.ShowPanel(PanelType.ShopPanel);
    }

    /// <summary>
    /// 开始游戏按钮点击
    /// </summary>
    public void LevelOnClick(bool canTry = true)
    {
        AudioManager.Instance.PlaySound(SoundName.umenucl01);

        // Mode 0 is the level race. At game level 1, a player with an empty or default name is
        // sent to name entry first.
        PlayerData.Instance.GameMode = 0;
        if (PlayerData.Instance.GameLevel == 1)
        {
            if (PlayerData.Instance.UserName == "" || PlayerData.Instance.UserName == "骑手")
            {
                NamePanel.Instance.SetState(true);
                UIManager.Instance.ShowPanel(PanelType.NamePanel);
                return;
            }
        }
        // With canTry true and a nonzero game level, a try offer can replace the race: after two
        // or more games while LevelGameCount is below 4, or below player level 40 whenever
        // LevelGameCount is a multiple of 4, zero included. Example: level 20 with LevelGameCount
        // 8 opens the try panel.
        if (PlayerData.Instance.GameLevel != 0 & canTry)
        {
            if (PlayerData.Instance.GameCount >= 2 && PlayerData.Instance.LevelGameCount < 4)
            {
                UIManager.Instance.ShowPanel(PanelType.TryPanel);
                return;
            }

            if (PlayerData.Instance.PlayerLevel < 40 && PlayerData.Instance.LevelGameCount % 4 == 0)
            {
                UIManager.Instance.ShowPanel(PanelType.TryPanel);
                return;
            }
        }
        
        // Clears the try car so none carries into this race.
        PlayerData.Instance.TryCarId = 0;
        
        SceneManager.LoadScene("GameScene");
    }
    
    /// <summary>
    /// 无尽赛车点击
    /// </summary>
    public void DistanceGameOnClick()
    {
        // Below level 8 a tip names the required level; with no ticket, the ticket panel opens
        // instead.
        if(PlayerData.Instance.PlayerLevel < 8)
        {
            string strStartTransform =LanguageData.Instance.GetText("endlessCondition");
            TipsPanel.Instance.ShowTips(string.Format(strStartTransform,8));
            return;
        }

        if (PlayerData.Instance.TicketCount <= 0)
        {
            UIManager.Instance.ShowPanel(PanelType.TicketPanel);
            return;
        }
        
        PlayerData.Instance.TryCarId = 0;
        AudioManager.Instance.PlaySound(SoundName.umenucl01);
        PlayerData.Instance.GameMode = 1;
        SceneManager.LoadScene("GameScene");

        // The ticket is spent and a 600 second cooldown is set after LoadScene; Unity does not
        // load the scene until the next frame, so these lines still run.
        PlayerData.Instance.TicketCount = 0;
        PlayerData.Instance.TicketTS = 600;
    }

    /// <summary>
    /// 设置按钮点击
    /// </summary>
    public void SettingOnClick()
    {
        UIManager.Instance.ShowPanel(PanelType.SettingPanel);
        AudioManager.Instance.PlaySound(SoundName.umenucl01);
    }

    /// <summary>
    /// 任务按钮点击
    /// </summary>
    public void TaskOnClick()
    {
        UIManager.Instance.ShowPanel(PanelType.MissionPanel);
        AudioManager.Instance.PlaySound(SoundName.umenucl01);
    }

    /// <summary>
    /// 签到按钮点击
    /// </summary>
    public void SignOnClick()
    {
        UIManager.Instance.ShowPanel(PanelType.SignInPanel);
        AudioManager.Instance.PlaySound(SoundName.umenucl01);
    }
    
    /// <summary>
    /// 转盘按钮点击
    /// </summary>
    public void TurnOnClick()
    {
        //左边按钮
        UIManager.Instance.ShowPanel(PanelType.LotteryPanel);
        AudioManager.Instance.PlaySound(SoundName.umenucl01);
    }

    /// <summary>
    /// 小车按钮点击
    /// </summary>
    public void CarOnClick()
    {
        //右边按钮
        if (CarHelper.Instance.GetNoHaveCarsLength() == 0)
        {
            // Reached when GetNoHaveCarsLength returns 0, which is reported as a full garage.
            TipsPanel.Instance.ShowTips(LanguageData.Instance.GetText("GarageFull"));
            return;
        }
        //左边小车位置可以生命一辆小车,价格是效率最高的车
        if (PlayerData.Instance.Coin < effectCarCost)
        {
            TipsPanel.Instance.ShowTips(LanguageData.Instance.GetText("coinEnough"));
            return;
        }
        // Charges the price cached by MostEffectiveCarChange, then sends the purchase event with
        // the car id and places the car through SeatPanel.
        PlayerData.Instance.Coin -=  effectCarCost;
        CollectInfoEvent.SendEvent(CollectEventType.QuickBuyCar,new []{"CarId",effectCarId.ToString()});
        SeatPanel.Instance.BuyCar(effectCarId);
        AudioManager.Instance.PlaySound(SoundName.BuyCar);
    }

    /// <summary>
    /// 显示车辆详情
    /// </summary>
    public void ShowCarOnClick()
    {
        AudioManager.Instance.PlaySound(SoundName.umenucl01);
        CarSelectPanel.Instance.transform.GetComponent<UIPanelTween>().TweenEnabled = true;
        UIManager.Instance.ShowPanel(PanelType.CarSelectPanel);
    }

    public void EarnCoinSpeedOnClick()
    {
        UIManager.Instance.ShowPanel(PanelType.EarnCoinSpeedPanel);
        AudioManager.Instance.PlaySound(SoundName.umenucl01);
    }
    /// <summary>
    /// 飞行箱点击
    /// </summary>
    public void FlyBoxOnClick()
    {
        // Hiding clears isFlyBox, so the 50 second cycle shows the box again on its next call.
        HideFlyBox();

        UIManager.Instance.ShowPanel(PanelType.FlyBoxPanel);
        AudioManager.Instance.PlaySound(SoundName.umenucl01);
    }
    
    /// <summary>
    /// 金币点击
    /// </summary>
    public void CoinOnClick()
    {
        // Switches the speed panel to its exchange page before it is shown.
        EarnCoinSpeedPanel.Instance.ChangeToExchangeSpeedPage();

        UIManager.Instance.ShowPanel(PanelType.EarnCoinSpeedPanel);
        AudioManager.Instance.PlaySound(SoundName.umenucl01);
    }
    /// <summary>
    /// 钻石点击
    /// </summary>
    public void JewelOnClick()
    {
        UIManager.Instance.ShowPanel(PanelType.JewelPanel);
        AudioManager.Instance.PlaySound(SoundName.umenucl01);
    }

    public void LevelTipOnClick()
    {
        
    }

    public void CloseLevelTipOnclick()
    {
        levelTip.SetActive(false);
    }
    /// <summary>
    /// 购买金币点击
    /// </summary>
    public void BuyCoinOnClick()
    {
        UIManager.Instance.ShowPanel(PanelType.ExchangeCoinPanel);
        AudioManager.Instance.PlaySound(SoundName.umenucl01);
    }

    /// <summary>
    /// 角色详情点击
    /// </summary>
    public void CharactorOnClick()
    {
        CarSelectPanel.Instance.transform.GetComponent<UIPanelTween>().TweenEnabled = true;
        UIManager.Instance.ShowPanel(PanelType.CarSelectPanel);
        CarSelectPanel.Instance.charactorSelectPartOnclick();
        // While the character guide is at step 2 and not finished, the guide moves on to picking a
        // character.
        if (GuidePanel.Instance.charactorStep == 2 && ! PlayerData.Instance.IsFinishCharacterGuide)
        {
            GuidePanel.Instance.ShowSelectCharactor();
        }
    }

    /// <summary>
    /// 设置名字
    /// </summary>
    public void NameOnClick()
    {
        // NamePanel gets false here, while LevelOnClick passes true when the name is still the
        // default.
        NamePanel.Instance.SetState(false);
        UIManager.Instance.ShowPanel(PanelType.NamePanel);
        AudioManager.Instance.PlaySound(SoundName.umenucl01);
    }
    
    //内部提示详情弹框
    public void RotateTipOnclick()
    {
        UIManager.Instance.ShowPanel(PanelType.RotateTipPanel);
        AudioManager.Instance.PlaySound(SoundName.umenucl01);
    }
}
