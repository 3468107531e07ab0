/**
 * 任务类型分类，由于应用情况的不同，在统计的时候可能会存在失真，
 */
public enum DCTaskType
{
    /**
     * 新手引导任务
     */
    DC_GuideLine = 1,

    /**
     * 主线任务
     */
    DC_MainLine,

    /**
     * 支线任务
     */
    DC_BranchLine,

    /**
     * 日常任务和循环任务
     */
    DC_Daily,
    /**
     * 活动任务
     */
    DC_Activity,
    /**
     * 其他类型任务
     */
    DC_Other,
}
