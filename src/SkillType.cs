public enum SkillType
{
    /// <summary>
    /// None is 0, so an unset field is neither active nor passive.
    /// </summary>
    None,
    /// <summary>
    ///  主动技能
    /// </summary>
    Active,
    /// <summary>
    ///  被动技能
    /// </summary>
    Passive,
}
