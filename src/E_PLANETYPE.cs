/// <summary>
/// Plane categories, numbered from NONE at zero to BULLET at five.
/// </summary>
public enum E_PLANETYPE
{
    NONE,
	BOSS,
	ELITE,
	BATMAN,
    PARTS,
    BULLET
}
