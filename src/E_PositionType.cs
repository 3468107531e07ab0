/***
* 模型位置类型
************************************************/
public enum E_PositionType
{
    /// <summary>
    /// Zero is the enum default, so an unset field means Default.
    /// </summary>
    Default = 0,
    UseParent = 1,
}
