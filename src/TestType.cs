/// <summary>
/// A/B variant of a build setting.
/// </summary>
public enum TestType
{
    A,
    B
}
