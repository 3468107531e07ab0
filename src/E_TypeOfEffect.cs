/*
 * E_TypeOfEffect
 * 定义特效得种类
 * 
 * */
public enum E_TypeOfEffect
{
    /// <summary>
    /// Zero and the enum default. PARTICLE is 1 and ANIMATION is 2.
    /// </summary>
    NONE,
    PARTICLE,
    ANIMATION,
}
