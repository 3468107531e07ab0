/// <summary>
/// The ids of the planes that the code names.
/// </summary>
public static class PlaneType
{
    public const int plane102 = 102;
}
