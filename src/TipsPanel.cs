using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// A short text over every panel. It is preloaded on a top layer and shown outside the panel
/// stack: ShowTips makes it visible and hides it again after two seconds.
/// </summary>
public class TipsPanel : BasePanel
{
    public static TipsPanel Instance;

    public TextMeshProUGUI tipsText;
    // Hint ids marked while another panel is up (FlyBoxPanel: 2 car boxes, 4 earn boost); they are
    // shown when the menu shows again.
    private List<int> hintIdList = new List<int>();

    public override void Init()
    {
        Instance = this;
        base.Init();
    }

    public void ShowTips(string tips)
    {
        tipsText.text = tips;
        gameObject.SetActive(true);
        // A new tip restarts the two seconds.
        CancelInvoke("HideTips");
        Invoke("HideTips", 2f);
    }

    void HideTips()
    {
        gameObject.SetActive(false);
    }

    public void MarkShowHintId(int id)
    {
        if (!hintIdList.Contains(id))
        {
            hintIdList.Add(id);
        }
    }

    /// <summary>
    /// Shows the marked hints (language keys "Hint" + id) as one tip and forgets them.
    /// </summary>
    public void CheckShowHint()
    {
        if (hintIdList.Count == 0)
            return;
        List<string> textList = new List<string>();
        foreach (int id in hintIdList)
        {
            textList.Add(LanguageData.Instance.GetText("Hint" + id));
        }
        hintIdList.Clear();
        ShowTips(string.Join("\n", textList));
    }
}
