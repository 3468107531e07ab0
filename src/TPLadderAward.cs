/*
 * Shows the ladder reward panel. On Awake it slides the panel in, fills the group badge from the
 * login rank and posts the player's session fields to the award endpoint. The reply carries new
 * totals, which are compared with values captured before the request to work out each gain; shared
 * state and the top bar are updated, and one reward slot is filled per non-zero gain, in order. OK
 * slides the panel out and, after half a second, replaces it with the main UI.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 天梯奖励界面
/// </summary>
public class TPLadderAward : MonoBehaviour
{
    // 确认按钮
    public GameObject m_okBtn;
    // 奖励按钮
    public GameObject m_awardObj;
    // 当前游戏时限的物件
    private GameObject m_tpObj;
    // 奖励个数
    private int m_awardNum;
    //请求地址
    string m_ladderAwardUrl = "fj/getAward.htm";

    private void Awake()
    {
        // Must be set before ShowAwardInfo, which returns early while m_tpObj is null.
        m_tpObj = gameObject;
        ShowAwardInfo(0);
        StartCoroutine(GetAward());
        // Group ids are offset by 1000 for both the name label and the badge sprite; for example,
        // groupId 5 gives 1005 and sprite BadgeIcon1005.
        transform.Find("Number/Name").GetComponent<UILabel>().text = MyLadderTopName(1000 + TPCommonManager.s_loginPara.ladderRank.groupId);
        transform.Find("Number/GroupImage").GetComponent<UISprite>().spriteName = "BadgeIcon" + (1000 + TPCommonManager.s_loginPara.ladderRank.groupId);
    }
    // 获取天梯奖励
    IEnumerator GetAward()
    {
        // The current totals are captured before the request so gains can be worked out from the
        // totals the server sends back.
        int goldCount = TPCommonManager.s_goldCount;
        int diamondCount = TPCommonManager.s_diamondCount;
        string url = TPCommonManager.s_loginBaseUrl + m_ladderAwardUrl;
        Debug.Log(url);
        WWWForm wwwfrom = new WWWForm();
        wwwfrom.AddField("playerId", TPCommonManager.s_userName);
        wwwfrom.AddField("sid", TPCommonManager.s_sid);
        wwwfrom.AddField("c", TPCommonManager.s_c);
        wwwfrom.AddField("pType", TPCommonManager.s_pType);
        WWW www = new WWW(url, wwwfrom);
        // A waiting animation is shown during the request; it is destroyed when the reply arrives,
        // or after ten seconds at most.
        GameObject waitObj = Instantiate(Resources.Load("Prefabs/UI/Menu/AnimationShow")) as GameObject;
        Vector3 scale = waitObj.transform.localScale;
        waitObj.transform.parent = TPCommonManager.s_ZenviRioManager.transform.FindChild("Anchor");
        waitObj.transform.localPosition = new Vector3(0, 0, -30);
        waitObj.transform.localScale = scale;
        Destroy(waitObj, 10);
        yield return www;
        Destroy(waitObj);
        // On an error nothing is changed and no reward slots are shown.
        if (www.error != null)
        {
            Debug.Log("error is :" + www.error);
        }
        else
        {
            Debug.Log(www.text);
            // The reply is parsed with LitJson, and only a result of 1 counts as success.
            TPRankAward rankAward = LitJson.JsonMapper.ToObject<TPRankAward>(www.text);
            if (rankAward.result == 1)
            {
                transform.Find("Number").gameObject.SetActive(true);
                TPCommonManager.s_goldCount = rankAward.golden;
                TPCommonManager.s_diamondCount = rankAward.dimond;
                TPTopUI.ShowGoldAndDiamond((int)TPCommonManager.s_goldCount,(int)TPCommonManager.s_diamondCount,2);

                // When diamonds were gained they take the first slot and gold the next. For
                // example, holding 100 gold and getting back a total of 150 fills a slot with 50.
                if (rankAward.dimond - diamondCount != 0)
                {
                    InitAwardUIInfo(m_awardNum, string.Empty + (rankAward.dimond - diamondCount), "prop0009");
                    if (rankAward.golden - goldCount != 0)
                    {
                        InitAwardUIInfo(m_awardNum, string.Empty + (rankAward.golden - goldCount), "prop0008");
                    }
                }
                else
                {
                    if (rankAward.golden - goldCount != 0)
                    {
                        InitAwardUIInfo(m_awardNum, string.Empty + (rankAward.golden - goldCount), "prop0008");
                    }
                }
                if (rankAward.prop != null)
                {
                    for (int i = 0; i < rankAward.prop.Length; i++)
                    {
                        // Prop ids 203 and 202 update the bomb and protect item counts. The old
                        // count is saved before it is overwritten, so the slot shows only the
                        // difference, for example 5 minus 2 gives 3.
                        if (rankAward.prop[i].propId == 203 && (rankAward.prop[i].Count - TPCommonManager.s_itemBomb.itemNumber) != 0)
                        {
                            int bombCount = TPCommonManager.s_itemBomb.itemNumber;
                            TPCommonManager.s_itemBomb.itemNumber = rankAward.prop[i].Count;
                            InitAwardUIInfo(m_awardNum, string.Empty + (rankAward.prop[i].Count - bombCount), "prop0005");
                        }
                        else if (rankAward.prop[i].propId == 202 && (rankAward.prop[i].Count - TPCommonManager.s_itemProtect.itemNumber) != 0)
                        {
                            int protectCount = TPCommonManager.s_itemProtect.itemNumber;
                            TPCommonManager.s_itemProtect.itemNumber = rankAward.prop[i].Count;
                            InitAwardUIInfo(m_awardNum, string.Empty + (rankAward.prop[i].Count - protectCount), "prop0002");
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    ///  初始化奖励UI信息
    /// </summary>
    private void InitAwardUIInfo(int i, string number, string spriteName)
    {
        // Advances the shared slot counter that callers pass as i, so each call fills the next
        // child of m_awardObj; m_awardObj needs at least as many children as there are gains.
        m_awardNum++;
        Transform _transForm = m_awardObj.transform.GetChild(i);
        _transForm.gameObject.SetActive(true);
        _transForm.FindChild("Num").GetComponent<UILabel>().text = number;
        _transForm.FindChild("Image").GetComponent<UISprite>().spriteName = spriteName;
    }

    private void Start()
    {
        UIEventListener.Get(m_okBtn).onClick += OnOkClick;
    }

    private void OnOkClick(GameObject go)
    {
        // Slides the panel out before the delayed switch to the main UI.
        ShowAwardInfo(1);
        StartCoroutine(goMainUI(0.5f));
    }

    #region TweenPosition 动态

    /// <summary>
    /// 显示 到主界面信息
    /// </summary>
    private void ShowAwardInfo(int type)
    {
        if (null == m_tpObj)
        {
            return;
        }
        if (null != m_tpObj.GetComponent<TweenPosition>())
        {
            Destroy(m_tpObj.GetComponent<TweenPosition>());
        }
        DoPosition(m_tpObj, type);
    }

    /// <summary>
    /// 游戏中动态型形式
    /// </summary>
    private void DoPosition(GameObject tpObj, int type)
    {
        TweenPosition tp = tpObj.AddComponent<TweenPosition>();
        // Only an object named Main matches, for example "Main" plus 1 gives "Main1"; Awake sets
        // m_tpObj to this GameObject, so it must carry that name.
        switch (tpObj.name + type)
        {
            case "Main0":
                tp.from = new Vector3(0, 800, 0);
                tp.to = Vector3.zero;
                tp.duration = 0.5f;
                tp.eventReceiver = tpObj;
                break;
            case "Main1":
                tp.from = Vector3.zero;
                tp.to = new Vector3(0, 800, 0);
                tp.duration = 0.5f;
                tp.eventReceiver = tpObj;
                break;
        }
        tp.Reset();
    }
    #endregion

    /// <summary>
    /// 进入主界面
    /// </summary>
    IEnumerator goMainUI(float time)
    {
        yield return new WaitForSeconds(time);
        // This panel is torn down before the main UI is created.
        TPCommonManager.s_ZenviRioManager.OnDestroyUI(E_UIType.AWARDUI);
        TPCommonManager.s_ZenviRioManager.OnCreateUI(E_UIType.MAINUI);
    }

    //组名
    private string MyLadderTopName(int groupId)
    {
        // Maps the offset group id to a display name for ids 1001 through 1051; any other id gives
        // an empty string.
        switch (groupId) {
        case 1001:
            return "统领组";
        case 1002:
            return "总司令组";
        case 1003:
            return "司令组";
        case 1004:
            return "大元帅组";
        case 1005:
            return "元帅组";
        case 1006:
            return "少帅组";
        case 1007:
            return "次帅组";
        case 1008:
            return "大将军组";
        case 1009:
            return "将军组";
        case 1010:
            return "特级上将组";
        case 1011:
            return "六星上将组";
        case 1012:
            return "五星上将组";
        case 1013:
            return "四星上将组";
        case 1014:
            return "三星上将组";
        case 1015:
            return "二星上将组";
        case 1016:
            return "一星上将组";
        case 1017:
            return "中将组";
        case 1018:
            return "下将组";
        case 1019:
            return "少将组";
        case 1020:
            return "高级准将组";
        case 1021:
            return "准将组";
        case 1022:
            return "大校组";
        case 1023:
            return "上校组";
        case 1024:
            return "中校组";
        case 1025:
            return "下校组";
        case 1026:
            return "少校组";
        case 1027:
            return "高级准校组";
        case 1028:
            return "准校组";
        case 1029:
            return "大尉组";
        case 1030:
            return "上尉组";
        case 1031:
            return "中尉组";
        case 1032:
            return "下尉组";
        case 1033:
            return "少尉组";
        case 1034:
            return "高级准尉组";
        case 1035:

            return "准尉组";
        case 1036:
            return "上级军士长组";
        case 1037:
            return "一级军士长组";
        case 1038:
            return "二级军士长组";
        case 1039:
            return "三级军士长组";
        case 1040:
            return "大士组";
        case 1041:
            return "上士组";
        case 1042:
            return "中士组";
        case 1043:
            return "下士组";
        case 1044:
            return "上等兵组";
        case 1045:
            return "一等兵组";
        case 1046:
            return "二等兵组";
        case 1047:
            return "三等兵组";
        case 1048:
            return "四等兵组";
        case 1049:
            return "五等兵组";
        case 1050:
            return "新兵组";
        case 1051:
            return "预备役组";
        default:
            return string.Empty;
        }
    }
}
