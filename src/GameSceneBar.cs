/*
 * Shows one game area at a time on a scene bar: its title, emblem and platform art, a mask while
 * the area is locked, and a progress bar toward unlocking the next area. Areas are numbered from
 * 1, but PlayerData.Instance.SceneFinishCountList is indexed from 0, so area n reads entry n-1.
 * Awake first compares the stored unlock flags with the finish counts and reports areas whose
 * state changed. OnEnable then draws the current area, and the left and right buttons step through
 * the areas with wrap-around, redrawing through SetData.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;
public class GameSceneBar : MonoBehaviour
{
    public GameObject bgMask;
    public TextMeshProUGUI descText;
    public TextMeshProUGUI progressText;
    public Image titleImage;
    public Image platformImage;
    public Image fontImage;
    public Transform progress;
    /// <summary>
    /// Replaced by the finish list's length on every SetData call; the arrow buttons wrap against
    /// it.
    /// </summary>
    private int sceneCount = 4;

    /// <summary>
    /// Area number currently drawn, counted from 1; the arrows change it and the select button
    /// passes it on.
    /// </summary>
    private int showSceneId;
    /// <summary>
    /// Awake runs before OnEnable, so an area unlocked here becomes PlayerData.Instance.GameScene
    /// before OnEnable draws it.
    /// </summary>
    private void Awake()
    {
       ChecKUnlockNewScene();
    }
    
    private void OnEnable()
    {
        SetData(PlayerData.Instance.GameScene);
    }
    
    public void SetData(int showId)
    {
        sceneCount = PlayerData.Instance.SceneFinishCountList.Count;
        showSceneId = showId;
        titleImage.sprite = AtlasManager.Instance.GetSprite(AtlasType.UIAtlas,SceneData.Instance.GetTitleImage(showSceneId)+"-2");
        fontImage.sprite = AtlasManager.Instance.GetSprite(AtlasType.UIAtlas, SceneData.Instance.GetFontImage(showSceneId));
        fontImage.SetNativeSize();
        float unLockTotal = 1;
        float unLockCount = 1;
        var unlock = SceneData.Instance.GetUnlockCount(showSceneId);
        // The area counts as unlocked once this finish count reaches the area's requirement; the
        // mask shows only while the count is below it.
        var lockCount = PlayerData.Instance.SceneFinishCountList[showSceneId - 1];
        bgMask.SetActive(unlock>lockCount);
        fontImage.gameObject.SetActive(unlock <= lockCount);
        // Viewing an unlocked area makes it the selected one; locked areas are shown but never
        // selected.
        if(lockCount>=unlock)
        {
            PlayerData.Instance.GameScene = showSceneId;
        }
        // Every area but the last shows progress toward the next area: the next area's requirement
        // against this area's finish count. The operands are floats, so the ratio is not cut to 0.
        // Example: requirement 10 and count 4 give width 155 * 0.4 = 62 and the text 40%; a count
        // at or past the requirement keeps 155 and shows 100%.
        if(showSceneId < sceneCount)
        {
            unLockTotal = SceneData.Instance.GetUnlockCount(showSceneId+1);
            unLockCount =PlayerData.Instance.SceneFinishCountList[showSceneId];
            float width = 155;
            if (unLockCount < unLockTotal)
            {
                width = 155 * (unLockCount / unLockTotal);
                progressText.text = (int)(unLockCount / unLockTotal * 100) +"%";
            }
            else
            {
                    progressText.text = "100%";
            }
            descText.text =string.Format(LanguageData.Instance.GetText("FinishCount"), SceneData.Instance.GetUnlockCount(showSceneId+1));
            descText.fontSize = BuildSetting.Instance.languageType == LanguageType.English?12:18;
            progress.GetComponent<RectTransform>().sizeDelta =new Vector2(width,8);
        }
        else
        {
            progressText.text = "100%";
            progress.GetComponent<RectTransform>().sizeDelta = new Vector2(155, 8);
            descText.text =LanguageData.Instance.GetText("ComingSoon");
        }
        platformImage.sprite = AtlasManager.Instance.GetSprite(AtlasType.UIAtlas,
            SceneData.Instance.GetPlatformImage(showSceneId));
        platformImage.SetNativeSize();
    }

    /// <summary>
    /// Recomputes each area's unlocked state as requirement &lt;= finish count and compares it with
    /// PlayerData.Instance.sceneUnlockList. While that list is shorter than the finish list, a pass
    /// appends a state instead of comparing, and no event is sent. Once the lists are the same
    /// length, a differing entry is overwritten, that area becomes the selected one, and its unlock
    /// event is sent.
    /// </summary>
    private void ChecKUnlockNewScene()
    {
        for (int i = 0; i < PlayerData.Instance.SceneFinishCountList.Count; i++)
        {
            int unLockTotal = SceneData.Instance.GetUnlockCount(i+1);
            int unLockCount =PlayerData.Instance.SceneFinishCountList[i];
            if (PlayerData.Instance.sceneUnlockList.Count <
                PlayerData.Instance.SceneFinishCountList.Count)
            {
                PlayerData.Instance.sceneUnlockList.Add(unLockTotal<=unLockCount);
            }
            else
            {
                // The new state is stored, so an area is reported once.
                if (PlayerData.Instance.sceneUnlockList[i] != unLockTotal <= unLockCount)
                {
                    PlayerData.Instance.sceneUnlockList[i] = unLockTotal <= unLockCount;
                    PlayerData.Instance.GameScene = i + 1;
                    // Kept when the cast area number matches none of the cases below.
                    var collect = CollectEventType.Unlock_Forest;
                    switch ((SceneType)PlayerData.Instance.GameScene)
                    {
                        case SceneType.Forest:
                            collect = CollectEventType.Unlock_Forest;
                            break;
                        case SceneType.Cave:
                            collect = CollectEventType.Unlock_Cave;
                            break;
                        case SceneType.Beach:
                            collect = CollectEventType.Unlock_Beach;
                            break;
                        case SceneType.Moon:
                            collect = CollectEventType.Unlock_Moon;
                            break;
                        case SceneType.Bridge:
                            collect = CollectEventType.Unlock_Bridge;
                            break;
                        case SceneType.Egypt:
                            collect = CollectEventType.Unlock_Egypt;
                            break;
                        case SceneType.West:
                            collect = CollectEventType.Unlock_West;
                            break;
                    }
                    CollectInfoEvent.SendEvent(collect);
                }
            }
           
        }
    }

    /// <summary>
    /// Steps forward, wrapping from the last area back to 1.
    /// </summary>
    public void RightBtnOnclick()
    {
        AudioManager.Instance.PlaySound(SoundName.umenucl01);
        showSceneId ++;
        if (showSceneId > sceneCount)
        {
            showSceneId = 1;
        }
        SetData(showSceneId);
    }
    /// <summary>
    /// Steps back, wrapping from 1 to the last area.
    /// </summary>
    public void LeftBtnOnclick()
    {
        AudioManager.Instance.PlaySound(SoundName.umenucl01);
        showSceneId --;
        if (showSceneId < 1)
        {
            showSceneId = sceneCount;
        }
        SetData(showSceneId);
    }

    /// <summary>
    /// Opens the scene selection panel on the area shown here.
    /// </summary>
    public void SceneSelectBtnOnclick()
    {
        UIManager.Instance.ShowPanel(PanelType.SelectScenePanel);
        AudioManager.Instance.PlaySound(SoundName.umenucl01);
        SelectScenePanel.Instance.ChangeSceneUI(showSceneId);
    }
}
