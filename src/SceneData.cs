/// <summary>
/// Race areas (ids 1.. in SceneType order): UIAtlas sprite names and the finished races that unlock
/// each.
/// </summary>
public class SceneData : ICSVData<SceneData>
{
    public SceneData() : base()
    {
        InitData("SceneData");
    }

    public string GetTitleImage(int id)
    {
        return GetProperty("title_image", id);
    }

    public string GetFontImage(int id)
    {
        return GetProperty("font_image", id);
    }

    public string GetPlatformImage(int id)
    {
        return GetProperty("platform_image", id);
    }

    public int GetUnlockCount(int id)
    {
        return GetPropertyToInt("unlock_count", id);
    }
}
