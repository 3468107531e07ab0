/// <summary>
/// Report modes start at 1, so the default zero value names no member.
/// </summary>
public enum DCReportMode
{
    /**
     * 任务上报和登录登出上报分隔
     */
    DC_DEFAULT = 1,

    /**
     * 登录后上报任务
     */
    DC_AFTER_LOGIN,
}
