/// <summary>
/// DC_UNKNOWN is 0, so an unset gender reads as unknown.
/// </summary>
public enum DCGender
{
    /**
     * 未知
     */
    DC_UNKNOWN,
    /**
     * 男
     */
    DC_MALE,
    /**
     * 女
     */
    DC_FEMALE,
};
