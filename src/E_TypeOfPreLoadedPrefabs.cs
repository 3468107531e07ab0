/// <summary>
/// Preloaded prefab groups, numbered from EFFECT at 0 to PROP at 3.
/// </summary>
public enum E_TypeOfPreLoadedPrefabs
{
		EFFECT = 0,
		BULLET,
		CREATE,
		PROP
}
