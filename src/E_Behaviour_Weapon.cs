/// <summary>
/// Weapon behaviour switch. DEFAULT is zero, so it is the enum's default value.
/// </summary>
public enum E_Behaviour_Weapon
{
    DEFAULT = 0,
    USEBEHAVIOUR = 1,
}
