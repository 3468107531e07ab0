/// <summary>
/// Special wing plane skill choices, with None as the default zero value.
/// </summary>
public enum SpecialSkillOfWingPlane
{
    None,
    KillBossScoreAdd,
    BombAdd,
    StopShot,
    OneShot,
    PropProAdd,
    StopMove,
    ProtectPer30s,
    Protect2Count,
    CreateProtect,
}
