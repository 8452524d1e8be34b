/// <summary>
/// Atlas part of AtlasManager's keys, such as "CarAtlas/3".
/// </summary>
public enum AtlasType
{
    UIAtlas,
    CarAtlas,
}
