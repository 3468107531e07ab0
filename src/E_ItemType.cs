/// <summary>
/// Item types start at 1. Gold is pinned to 6, right after Cat's implicit 5.
/// </summary>
public enum E_ItemType
{
    IntensifyBullet = 1,
    
    Shield,
    
    GoldBless,
    
    Bomb,
    
    Cat,

    /// <summary>
    /// 金币道具专用
    /// </summary>
    Gold = 6



}
