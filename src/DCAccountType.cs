/// <summary>
/// Account types: DC_Anonymous is zero and each later member counts up by one. The ten reserved
/// types follow DC_ND91, so DC_Type10 is 15.
/// </summary>
public enum DCAccountType
{
    /**
      * 匿名帐号类型
      */
    DC_Anonymous = 0,

    /**
      * 自注册帐号类型
      */
    DC_Registered,

    /**
      * 新浪微博帐号类型
      */
    DC_SianWeibo,

    /**
      * QQ帐号类型
      */
    DC_QQ,

    /**
      * 腾讯微博帐号类型
      */
    DC_TencentWeibo,

    /**
      * 91帐号类型
      */
    DC_ND91,


    /**
      * 预留账号类型
      */
    DC_Type1,

    DC_Type2,

    DC_Type3,

    DC_Type4,

    DC_Type5,

    DC_Type6,

    DC_Type7,

    DC_Type8,

    DC_Type9,

    DC_Type10,
}
