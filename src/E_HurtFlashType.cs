/// <summary>
/// Hurt flash modes. Count is zero, so it is the enum's default value.
/// </summary>
public enum E_HurtFlashType
{
    Count = 0,
    Itween = 1,
}
