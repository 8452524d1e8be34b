/// <summary>
/// Texts by key, one column per language (named like LanguageType); the build's language is read.
/// </summary>
public class LanguageData : ICSVData<LanguageData>
{
    public LanguageData() : base()
    {
        InitData("LanguageData");
    }

    /// <summary>
    /// The key itself when the table has no text for it.
    /// </summary>
    public string GetText(string key)
    {
        string text = GetProperty(BuildSetting.Instance.languageType.ToString(), key);
        return text == string.Empty ? key : text;
    }
}
