public enum SkillPassiveOfPlayer
{
    /// <summary>
    /// None is 0, so an unset field means no passive skill; members count up from there.
    /// </summary>
    None,
    /// <summary>
    /// 增加编辑属性
    /// </summary>
    AddProperty,
    /// <summary>
    /// 重置保护
    /// </summary>
    ResertProtect,
    /// <summary>
    /// 重置生命
    /// </summary>
    ResertLife,
    /// <summary>
    /// 持续伤害
    /// </summary>
    ContinueHurt,
    /// <summary>
    /// 清除敌机子弹
    /// </summary>
    ClearBullet,
    /// <summary>
    /// 增加必杀时间
    /// </summary>
    AddKKProTime,
}
