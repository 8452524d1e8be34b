/*
 * Queues panel-opening actions and plays them back one per ShowPanel call. CheckAutoPanel enqueues
 * the offline-reward action before the daily sign-in action, so the offline panel comes out first.
 * ShowPanel checks the guide before it takes anything off the queue, and each queued action runs
 * once.
 */
using System;
using System.Collections.Generic;

//用来排序界面显示的顺序
public class AutoShowPanel : MonoSingletonBase<AutoShowPanel>
{
    /// <summary>
    /// Queue of deferred panel openings, filled by ShowOfflinePanel and CheckSignInPanel and
    /// drained from index 0 by ShowPanel.
    /// </summary>
    List<Action> showPanelActionList = new List<Action>();


    public override void Init()
    {
    }

    public void CheckAutoPanel()
    {
        ShowOfflinePanel();
        CheckSignInPanel();
    }

    /// <summary>
    /// 显示界面，如果返回true表示执行过显示界面，false表示未执行显示
    /// </summary>
    /// <returns></returns>
    public bool ShowPanel()
    {
        // A pending guide takes precedence and reports true without dequeuing, so queued panels
        // wait until CheckGuide returns false.
        if (GuidePanel.Instance.CheckGuide())
            return true;

        if (showPanelActionList.Count < 1)
            return false;

        Action action = showPanelActionList[0];
        showPanelActionList.RemoveAt(0);
        action();

        return true;
    }

    public bool CheckSignInPanel()
    {
        long lastSignTime = PlayerData.Instance.GetPlayerInfo().lastDailySignTS;
        
        if (!Util.IsSameDay(DateTime.Now, Util.TimeStamp2DateTime(lastSignTime)) && PlayerData.Instance.PlayerLevel>=3)
        {
            showPanelActionList.Add(() =>
            {
                 UIManager.Instance.ShowPanel(PanelType.SignInPanel);
            });
            return true;
        }

        return false;
    }

    public bool ShowOfflinePanel()
    {
        if (PlayerData.Instance.OfflineTS == 0)
            return false;

        // Time away is measured against the stamp saved on quit. The stamp is cleared right away,
        // so a second call in the same session enqueues nothing.
        int offlineTime = (int) (Util.DateTime2TimeStamp(DateTime.Now) - PlayerData.Instance.OfflineTS);
        PlayerData.Instance.OfflineTS = 0;

        // A gap under 120 timestamp units queues no reward panel.
        if (offlineTime >= 120)
        {
            showPanelActionList.Add(() =>
            {
                // offlineTime is captured by the lambda, so the reward is computed when the panel
                // actually opens, not when it is queued.
                OfflinePanel.Instance.SetData(CarHelper.Instance.GetOfflineReward(offlineTime));
                UIManager.Instance.ShowPanel(PanelType.OfflinePanel);
            });
            return true;
        }

        return false;
    }

}
