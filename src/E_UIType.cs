/// <summary>
/// UI screen identifiers. NONE is zero and the rest count up by one, so inserting a member shifts
/// every later value.
/// </summary>
public enum E_UIType
{
	NONE = 0,
	LOGINUI,
	LOADUI,
	MAINUI,
	PROPUI,
	FIGHTUI,
	SETUI,
	GAMEENDUI,
	REVIVEUI,
	PLAYER,
	BUYGOLDUI,
	TOPUI,
	AWARDUI,
	QUITUI,
	BUYDIAMONDUI,
    WINGMAN ,
    BOSSUI,
    BOSSENDUI,
    BuyDebris,
    RECONNECTION,
    UPMENU,//升级界面
    RANKMENU,//排行榜界面
    TYRANTMENU,//新战术
    PROMPTSHOWUI,
    EVERYDAYLOGIN,//每日签到
    INPUTNAME,//输入昵称
    BUYBOOM,
    PARSEUI,
    GOOGLESHOW,//广告界面
}
