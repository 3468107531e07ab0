public enum SkillActiveOfPlayer
{
    /// <summary>
    /// None is 0, so an unset field means no active skill.
    /// </summary>
    None,
    /// <summary>
    /// 支援僚机
    /// </summary>
    CallFriend,
    /// <summary>
    /// 强化子弹
    /// </summary>
    StrengthenButtle,
    /// <summary>
    /// 全屏伤害
    /// </summary>
    FullScreenHurt,
    /// <summary>
    /// 无敌防御
    /// </summary>
    GodDefense,
}
