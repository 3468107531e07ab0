/// <summary>
/// Animation kinds with explicit values, from 0 for Attack to 5 for Death.
/// </summary>
public enum E_AnimationType
{
    Attack = 0,
    Attack1 = 1,
    Attack2 = 2,
    Idle = 3,
    Born = 4,
    Death = 5,
}
