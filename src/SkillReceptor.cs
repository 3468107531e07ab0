/// <summary>
/// Skill targets: none, the player plane or a wing plane. None is zero.
/// </summary>
public enum SkillReceptor
{
    None,
    PlayerPlane,
    WingPlane,
}
