/// <summary>
/// The build's language; its name is also the LanguageData column read.
/// </summary>
public enum LanguageType
{
    Chinese,
    English
}
