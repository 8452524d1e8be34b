/*
 * Hosts two tab pages, one for earning speed and one for exchanging coins, and switches between
 * them. Each tab method shows one page and hides the other, disables the active tab's button,
 * shows its selection marker, and gives its label the highlight colour while the other label turns
 * white. Init must run before either page is used, because it sets the static Instance and
 * initialises both pages. Show and Hide report start and end ad points.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// 赚钱加速面板
/// </summary>
public class EarnCoinSpeedPanel : BasePanel
{

    /// <summary>
    /// Set in Init, so it stays null until Init has run.
    /// </summary>
    public static EarnCoinSpeedPanel Instance;
   
    public EarnCoinSpeedPage earnCoinSpeedPage;
    public ExchangeCoinPage exchangeCoinPage;
    public Button changeToEarnSpeedBtn;
    public Button changeToExchangeBtn;
    public GameObject changeToEarnSpeedBtnSelect;
    public GameObject changeToExchangeBtnSelect;
    public TextMeshProUGUI changeToEarnSpeedText;
    public TextMeshProUGUI changeToExchangeText;
    /// <summary>
    /// Both tab pages are initialised here.
    /// </summary>
    public override void Init()
    {
        Instance = this;
        earnCoinSpeedPage.Init();
        exchangeCoinPage.Init();
    }
    public override void Show()
    {
        base.Show();
        AdManager.Instance.SendPointType(AdPointType.EarnCoinSpeedStart);
    }
    public override void Hide()
    {
        base.Hide();
        AdManager.Instance.SendPointType(AdPointType.EarnCoinSpeedEnd);
    }

    public void CloseOnClick()
    {
        UIManager.Instance.HidePanel();
        AudioManager.Instance.PlaySound(SoundName.umenucl01);
        CollectInfoEvent.SendEvent(CollectEventType.Profit_N);
    }

    public void ChangeToEarnSpeedPage()
    {
        earnCoinSpeedPage.gameObject.SetActive(true);
        exchangeCoinPage.gameObject.SetActive(false);
        // Disabling the current tab's button stops a second press from running the same switch
        // again.
        changeToEarnSpeedBtn.interactable = false;
        changeToExchangeBtn.interactable = true;
        changeToEarnSpeedBtnSelect.SetActive(true);
        changeToExchangeBtnSelect.SetActive(false);
        changeToEarnSpeedText.color = new Color32(0,111,195,255);
        changeToExchangeText.color = Color.white;
    }

    public void ChangeToExchangeSpeedPage()
    {
        earnCoinSpeedPage.gameObject.SetActive(false);
        exchangeCoinPage.gameObject.SetActive(true);
        changeToEarnSpeedBtn.interactable = true;
        changeToExchangeBtn.interactable = false;
        changeToEarnSpeedBtnSelect.SetActive(false);
        changeToExchangeBtnSelect.SetActive(true);
        changeToEarnSpeedText.color = Color.white;
        changeToExchangeText.color = new Color32(0,111,195,255);
    }
}
