/*
 * Owns the game's UI panels. On Start it sets global shader flags, clears event registrations,
 * then loads every panel listed in UIPanelData, one per frame, in a coroutine; each panel is
 * parented under the layer Transform named after its layer type, initialized and hidden. Panels
 * are cached by type in panelDict and shown through a stack. ShowPanel pushes the new panel and
 * hides the previous top unless the new one is a pop-up or guide; HidePanel pops back to the panel
 * beneath; both toggle the info panel by the type now on top. When loading ends, the active scene
 * decides whether the race panel or the main menu, with its queued automatic panels, comes up.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameUIManager : MonoSingletonBase<GameUIManager>
{

    public PanelType curUIPanelType = PanelType.None;
    public PanelType curStackPeekUIPanelType = PanelType.None;

    public Transform[] layerList;


    /// <summary>
    /// loadingPanelIndex counts up toward loadingPanelCount while IELoadPanel runs, so the pair can
    /// be read as loading progress.
    /// </summary>
    public int loadingPanelIndex;
    public int loadingPanelCount;

    public Dictionary<PanelType, BasePanel> panelDict = new Dictionary<PanelType, BasePanel>();
    private Dictionary<PanelType, PanelLayerType> panelLayerDict = new Dictionary<PanelType, PanelLayerType>();
    private Stack<BasePanel> panelStack = new Stack<BasePanel>();
    /// <summary>
    /// Set when the InfoPanel entry loads. While it is null, SetInfoPanelState does nothing.
    /// </summary>
    private BasePanel infoPanel;

    public GameObject waitPanel;
    

    bool isApplicationPause = false;

    void Awake()
    {
    }
    void Start()
    {
        Shader.SetGlobalInt("_TurnOnCurve", 1);
        Shader.SetGlobalInt("_TurnOnFog", 1);
        Shader.SetGlobalInt("_TurnOnShadow", 1);
        Shader.SetGlobalFloat("_Dist", 100);
    
        // The static listener tables outlive scene loads, so they are emptied here before the
        // panels are loaded and initialized.
        EventManager.Clear();
        PlayerData.Instance.ClearEvent();
        Telretor.Application.Events.Clear();
        Telretor.Managers.TweensManager.Initialize();



        Init();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            PlatformSetting.Instance.ExitGame();
        }
    }

    void OnApplicationPause(bool pause)
    {
        if (pause) Telretor.Application.Events.OnApplicationPaused(true);
        else Telretor.Application.Events.OnApplicationResumed();
    }

    void OnApplicationQuit()
    {
        // The quit time is read back by AutoShowPanel.ShowOfflinePanel on the next launch. GameTS,
        // which is set when a race starts, returns to 0 before both data sets are saved.
        PlayerData.Instance.OfflineTS = Util.DateTime2TimeStamp(DateTime.Now);
        PlayerData.Instance.GameTS = 0;
        PlayerData.Instance.SaveData();
        SettingData.Instance.SaveData();

    }

    public override void Init()
    {
        StartCoroutine(IELoadPanel());
    }


    public void ShowPanel(PanelType panelType)
    {
        if (panelType == PanelType.GuidePanel)
        {
            ShowGuidePanel();
            return;
        }
        if (panelStack == null)
        {
            panelStack = new Stack<BasePanel>();
        }
        BasePanel panel = GetPanel(panelType);
        // The pop-up or guide is still pushed, so a later HidePanel re-shows the panel beneath it.
        if (panelStack.Count > 0 && panel.selfPanelLayerType != PanelLayerType.PopPanel && panel.selfPanelLayerType != PanelLayerType.Guide) //这是一个临时处理，因为弹窗和引导窗都是不用隐藏自身的
        {
            panelStack.Peek().Hide();
        }

        BasePanel curPanel = GetPanel(panelType);


        // Showing the same type twice pushes the same instance twice.
        panelStack.Push(curPanel);
        curUIPanelType = curPanel.selfPanelType;
        SetInfoPanelState(panelType);
        curPanel.Show();
    }

  

    public void HidePanel()
    {
        if (panelStack == null)
        {
            panelStack = new Stack<BasePanel>();
        }

        // The bottom panel is never popped; with one panel or none on the stack, HidePanel does
        // nothing.
        if (panelStack.Count > 1)
        {

            BasePanel curPanel = panelStack.Pop();

            curPanel.Hide();
          


        if (panelStack.Count > 0)
            {
                BasePanel peekPanel = panelStack.Peek();
                peekPanel.Show();
                curUIPanelType = peekPanel.selfPanelType;
                SetInfoPanelState(peekPanel.selfPanelType);
            }
        }
    }

    private BasePanel GetPanel(PanelType panelType)
    {
        if (panelDict == null)
        {
            panelDict = new Dictionary<PanelType, BasePanel>();
        }
        // A type missing from the dictionary is loaded on demand and cached. Unlike
        // LoadAndInitPanel, this path does not parent the panel, call Init or set its type fields.
        panelDict.TryGetValue(panelType, out BasePanel panel);
        if (panel == null)
        {
            string panelName = panelType.ToString();

            GameObject gameObject = ResourcesManager.Instance.LoadUIPanel(panelName);
            panelDict.Add(panelType, gameObject.GetComponent<BasePanel>());

            return gameObject.GetComponent<BasePanel>();
        }
        else
        {
            return panel;

        }

    }

    private void LoadAndInitPanel(UIPanelStruct uiPanelStruct)
    {
        GameObject gameObject = ResourcesManager.Instance.LoadUIPanel(uiPanelStruct.panelType.ToString());
        if (gameObject == null)
        {
            Debug.LogError("load fail " + uiPanelStruct.panelType.ToString());
            return;
        }
        // The layer object's name must equal the layer enum's text. With no match the panel keeps
        // the parent it was loaded under.
        for (int i = 0; i < layerList.Length; i++)
        {
            if (layerList[i].name.Equals(uiPanelStruct.layerType.ToString()))
            {
                gameObject.transform.SetParent(layerList[i]);
            }
        }

        RectTransform rectTransform = gameObject.GetComponent<RectTransform>();
        // Zero offsets make the panel's edges coincide with its anchors inside the layer.
        rectTransform.offsetMax = Vector3.zero;
        rectTransform.offsetMin = Vector3.zero;

        gameObject.transform.localPosition = Vector3.zero;
        gameObject.transform.rotation = Quaternion.identity;
        gameObject.transform.localScale = Vector3.one;
        BasePanel panel = gameObject.GetComponent<BasePanel>();
        panel.selfPanelType = uiPanelStruct.panelType;
        panel.selfPanelLayerType = uiPanelStruct.layerType;

        panel.Init();
        // Dictionary.Add throws if a type appears twice in the panel list.
        panelDict.Add(uiPanelStruct.panelType, panel);

        panelLayerDict.Add(uiPanelStruct.panelType, uiPanelStruct.layerType);

        if (panel.selfPanelType == PanelType.InfoPanel)
        {
            infoPanel = panel;
        }

        // Panels start hidden and appear only through ShowPanel or ShowGuidePanel.
        gameObject.SetActive(false);

       
    }

    IEnumerator IELoadPanel()
    {
        loadingPanelIndex = 0;
        loadingPanelCount = UIPanelData.Instance.GameSceneUIList.Count;

        for (int i = 0; i < UIPanelData.Instance.GameSceneUIList.Count; i++)
        {
            LoadAndInitPanel(UIPanelData.Instance.GameSceneUIList[i]);

            // Yielding once per panel spreads loading over frames; the index advances after the
            // frame.
            yield return 0;

            loadingPanelIndex++;
        }
        LoadingFinish();
    }

    public void SetInfoPanelState(PanelType panelType)
    {
        if (infoPanel != null)
        {

            if (GetInfoPanelState(panelType))
            {
                infoPanel.Show();
            }
            else
            {
                infoPanel.Hide();
            }
        }
    }

    /// <summary>
    /// Only MainPanel and BuyCarPanel show the info panel above them.
    /// </summary>
    public bool GetInfoPanelState(PanelType panelType)
    {
        if (panelType == PanelType.MainPanel || panelType == PanelType.BuyCarPanel)
        {
            return true;
        }
        else
        {
            return false;
        }
    }



    private void LoadingFinish()
    {
        // One panel list serves both scenes.
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "GameScene")
        {
            // A race starts: MainPanel takes the time since off the cooldowns when the menu loads again.
            PlayerData.Instance.GameTS = Util.DateTime2TimeStamp(DateTime.Now);
            // The menu preloaded here keeps no cooldown ticking, or the race would count twice.
            panelDict[PanelType.MainPanel].CancelInvoke();
            // The races played, which MainPanel's try-car offer counts.
            PlayerData.Instance.GameCount++;
            // LevelGameCount grows only in GameMode 0.
            PlayerData.Instance.LevelGameCount += PlayerData.Instance.GameMode == 0 ? 1 : 0;
            ShowPanel(PanelType.GamePanel);
        }
        else
        {
            // Queued after the panels' Init, which take the time away off the cooldowns first.
            AutoShowPanel.Instance.CheckAutoPanel();
            ShowPanel(PanelType.MainPanel);
        }
    }

     public void ShowGuidePanel()
    {
        // The guide panel is shown outside the stack, so HidePanel never hides it and
        // HideGuidePanel must be called. It also must already be loaded, or the lookup throws.
        panelDict[PanelType.GamePlayGuidePanel].Show();
    }

    public void HideGuidePanel()
    {
        panelDict[PanelType.GamePlayGuidePanel].Hide();
    }
   
}
