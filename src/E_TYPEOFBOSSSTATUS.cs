/// <summary>
/// Boss phase states. NONE is zero, then the phases run from one to four.
/// </summary>
public enum E_TYPEOFBOSSSTATUS
{
    NONE,
    FIRSTPHASE,
    SECONDPHASE,
    THIRDPHASE,
    FORTHPHASE,
}
