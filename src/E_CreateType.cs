/// <summary>
/// Creation modes. Default is zero, so an unset field reads as Default.
/// </summary>
public enum E_CreateType
{
    Default = 0,
    Condition = 1,
}
