    /// <summary>
    /// Weapon start commands are valued 1 to 3, so zero matches no member.
    /// </summary>
    public enum E_StartWeaponType
    {
        Reset = 1,
        OpenFire = 2,
        Close = 3,
    }
