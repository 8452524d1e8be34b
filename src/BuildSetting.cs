using UnityEngine;

/// <summary>
/// Per-build switches, loaded on first use from Resources/Config/BuildSetting.
/// </summary>
public class BuildSetting : ScriptableObject
{
    static BuildSetting _instance;

    // Test mode grants rewarded ads at once, without asking the device.
    public bool IsTestMode;
    public TestType SignInTpye;
    public TestType RotateTipTpye;
    public TestType LevelBtnTpye;
    public TestType CharactorGuideTpye;
    public LanguageType languageType;

    public static BuildSetting Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = Resources.Load<BuildSetting>("Config/BuildSetting");
            }
            return _instance;
        }
    }
}
