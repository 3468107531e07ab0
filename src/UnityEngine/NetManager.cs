/*
 * Sends HTTP GET requests to the game server through Unity's WWW class, and defines the data
 * classes that hold the server's responses and some request bodies. NetManager is a single lazily
 * created instance. Each of its coroutines builds a URL from loginBaseUrl, a relative path and
 * query parameters, waits for the download, and logs either the error or the response text. On
 * success, LitJson's JsonMapper turns the text into one of the TP classes, and most results are
 * stored in static fields on TPCommonManager. The request classes build WWWForm bodies from their
 * own fields plus TPCommonManager.s_sid, s_c and s_pType, and TOString returns their relative
 * path.
 */
using System.Collections;
using System.Collections.Generic;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using UnityEngine;
using LitJson;

namespace UnityEngine {
/// <summary>
/// Every request method returns IEnumerator and yields a WWW, so it has to be run as a Unity
/// coroutine, for example through StartCoroutine. Calling one directly only creates the iterator,
/// and no request is sent until it is enumerated.
/// </summary>
public class NetManager  {
	public  string baseUrl=string.Empty;
	/// <summary>
	/// MyRequestTop appends this path straight after loginBaseUrl. While it stays empty, the rank
	/// request goes to loginBaseUrl itself with the query string attached.
	/// </summary>
	public  string rankDataUrl = string.Empty;

	public string loginBaseUrl = "https://plane.example/Plane/";

	public string planeBuyUrl = "fj/buyPlane.htm";
	public string planeUpgradeUrl = "fj/upPlane.htm";

	private static NetManager m_NetManager = null;
	/// <summary>
	/// The first call constructs the instance with its field defaults, and later calls return that
	/// same object. A change made to a URL field through one caller is therefore seen by all
	/// callers.
	/// </summary>
	public static NetManager OnGetInstances()
	{
		if(m_NetManager == null)
		{
			m_NetManager = new NetManager();
		}
		return m_NetManager;
	}

	public IEnumerator OnLogin(TPLoginInfo loginInfo)
	{
		// For m_userId 5 and m_sid "abc", this yields
		// ".../Plane/fjusr/login.htm?playerId=5&sid=abc&c=1&pType=1". The c and pType values are
		// fixed in the string rather than read from TPCommonManager.
		string url = loginBaseUrl + loginInfo.m_loginUrl +
				 "?playerId=" + loginInfo.m_userId +
				 "&sid=" + loginInfo.m_sid +"&c=1&pType=1";
		// The logged form stops after playerId, so the sid value is not written to the log.
		Debug.Log(loginBaseUrl + loginInfo.m_loginUrl + "?playerId=" + loginInfo.m_userId);
        WWW www = new WWW(url);
        // Execution pauses here until the WWW download finishes, either with a response or with an
        // error.
        yield return www;
        // On failure only the error is logged, and TPCommonManager.s_loginPara keeps whatever
        // value it had before.
        if (www.error != null)
        {
            Debug.Log("error is :" + www.error);
        }
        else
        {
            Debug.Log(www.text);
			// JsonMapper fills TPLoginPara's public fields by matching JSON key names. If the JSON
			// text cannot be parsed, the exception is thrown inside this coroutine.
			TPCommonManager.s_loginPara = JsonMapper.ToObject<TPLoginPara>(www.text);
        }
	}

	/// <summary>
	/// 购买飞机
	/// </summary>
	/// <returns>The plane buy.</returns>
	/// <param name="planeId">Plane identifier.</param>
	public IEnumerator MyPlaneBuy(int planeId)
	{
		// The session value comes from TPCommonManager.s_sid, and planeId is appended as the last
		// query parameter.
		string url = loginBaseUrl + planeBuyUrl +
						"?playerId=126" + 
						"&sid=" + TPCommonManager.s_sid + "&c=1&pType=1&planeId=" + planeId;
		
		WWW www = new WWW(url);
		yield return www;
		if (www.error != null)
		{
			Debug.Log("error is :" + www.error);
		}
		else
		{
			Debug.Log(www.text);
			TPCommonManager.s_planeBuy = JsonMapper.ToObject<TPPlaneBuy>(www.text);
		}
	}

	/// <summary>
	/// 升级飞机
	/// </summary>
	/// <returns>The plane upgrade.</returns>
	/// <param name="playerId">Player identifier.</param>
	/// <param name="planeId">Plane identifier.</param>
	public IEnumerator MyPlaneUpgrade(int playerId, int planeId)
	{
		// For playerId 7 and planeId 3, the query string ends with
		// "?playerId=7&sid=<s_sid>&c=1&pType=1&planeId=3".
		string url = loginBaseUrl + planeUpgradeUrl+
				"?playerId=" + playerId +
				"&sid=" + TPCommonManager.s_sid + "&c=1&pType=1&planeId=" + planeId;
		Debug.Log(url);
		WWW www = new WWW(url);
		yield return www;
		if (www.error != null)
		{
			Debug.Log("error is :" + www.error);
		}
		else
		{
			Debug.Log(www.text);
			// The upgrade response is read into the same TPPlaneBuy shape as a purchase, but it is
			// stored separately in s_planeUpgrade.
			TPCommonManager.s_planeUpgrade = JsonMapper.ToObject<TPPlaneBuy>(www.text);
		}
	}

	public IEnumerator MyRequestTop(int playerId, int rankstart, int rankend)
	{
		// For rankstart 1 and rankend 10, the query string ends with "&rankstart=1&rankend=10".
		string url =
			loginBaseUrl + rankDataUrl + "?playerId=" + playerId +
				"&sid=" + TPCommonManager.s_sid + "&c=1&pType=1&rankstart=" + rankstart + "&rankend=" + rankend;

		Debug.Log(url);
		WWW www = new WWW(url);
		yield return www;
		if (www.error != null)
		{
			Debug.Log("error is :" + www.error);
		}
		else
		{
			Debug.Log(www.text);
			// The parsed rank data lives only in this local variable and is not written to
			// TPCommonManager.
			TPRankReturnData m_rankData = JsonMapper.ToObject<TPRankReturnData>(www.text);

			if(m_rankData != null)
			{
				for(int i = 0; i< m_rankData.ranks.Length; i++)
				{
					
				}
			}
		}
	}
}

#region-以下是顺序游戏数据类

public class TPParameterManager
{


}


#endregion

#region-以下是顺序游戏数据类
/// <summary>
/// The field names must match the server's JSON keys exactly. A renamed field would no longer be
/// matched by JsonMapper.
/// </summary>
public class TPTest
{
	public int result;
	public TPItem items;
	public string  name;
	public int diamond;
	public TPDailyMission dailyMission;
	public int power;
	public TPDailyMission challengeMission;
	public int gold;
	public int loginRewardsDays;
}

public class TPItem
{
	public int item1;
	public int item2;
	public int item3;
	public int item4;
	public int item5;
	public int item6;
}

public class TPDailyMission
{
	public int status;
	public int mission;
}
#endregion

#region -登陆接口
// 返回给后台值
public class TPLoginPara
{
	/// <summary>
	/// Every field is filled by name from the login response in OnLogin. The lists and nested
	/// TPRankInfo objects stay null when the JSON does not contain them.
	/// </summary>
	public int result;
	public int gold;
	public int diamond;
	public List<TPPlaneInfo> plane;
	public List<TPPropInfo> prop;
	public TPRankInfo playerRank;
	public List<TPRankInfo> playerFront10;
	public List<TPRankInfo> playerBehind10;
	public int historyMaxScore;
	public int isGrantRankAward;
	public int topNumber;
	public TPRankInfo ladderRank;
	/// <summary>
	/// 宠物相关
	/// </summary>
	public TPWingman[] wingmans;
	public TPDebris[] debrises;
	/// <summary>
	/// The login response carries its own sid. The request code here reads TPCommonManager.s_sid,
	/// not this field.
	/// </summary>
	public string sid;
	public string msg;
}
/// <summary>
/// 得到玩家当前使用的道具--》为游戏开始是否有效使用道具。
/// </summary>
public class TPIsBeginGameParam
{
	public int playerId;
	public int result;
	public int isBeginGame;
	/// <summary>
	/// This is an array, while TPLoginPara holds props as a List. JsonMapper fills either type from
	/// a JSON array.
	/// </summary>
	public TPPropInfo[] prop;
	public string gameId;
}
#endregion


#region --玩家购买道具接口
// 获取返回值
public class TPBuyPropParam
{
	public int result;
	public int propNum;
	public int propId;
	public int diamond;
	public int gold;
}
#endregion


#region --玩家免费复活
// 获取返回值
public class TPReviveParam
{
	public int result;
	public int gold;
	public int diamond;
	public int reviveCount;
	public int allCount;
}
#endregion



#region -玩家购买点数
public class TPBuyGoldParam
{
	public int result;
	public int payId;
	public int diamond;
	public int gold;
}
#endregion


#region -购买钻石订单

//钻石订单返回值
public class TPBuyDiamondOrders
{
	public int result;
	public string orderNum;
}
#endregion

#region -道具记录
public class TPCostPropParam
{
	public int result;
	public int count;
}
#endregion


#region -注册
public class TPRegisterParam
{
	public int result;
	public string msg;
}

#endregion

#region-获取boss过关后计数
public class TPBeginBossParam
{
	public int result;
	public int count;
	public string msg;
	public int bossId;
}
#endregion

#region-结束boss战多人断线重连
public class TPEndBossStyleParam
{
	public int result;
	public int count;

	/// <summary>
	/// 金币和钻石有可能是正负的
	/// </summary>
	public int goldCount;
	public int diamondCount;
	/// <summary>
	/// Each entry uses PropInfo, which has a count field, rather than TPPropInfo, whose field is
	/// Count. The JSON key casing decides which field is matched.
	/// </summary>
	public PropInfo[] propInfo;
	public string msg;
	/// <summary>
	/// This uses the TPDebrises shape (debrisID, debrisNum), not TPDebris.
	/// </summary>
	public TPDebrises[] debrises;
}

public class PropInfo
{
	public int propId;
	public int count;
}
#endregion

#region-进入游戏道具赠送
public class TPLoginAwardParam
{
	public int result;
	public int chance;
	public int diamondAward;
	public int diamond;
}
#endregion

#region -抽奖
public class TPDrawParam
{
	public int result;
	public int diamond;
	public TPAwardInfo[] award;
	public int gold;
}

public class TPAwardInfo
{
	public string id;//抽奖的项编号
	public int num;
	public int propId;
	public int type;//0金币，1钻石，2道具
}
#endregion

#region -游戏结束信息
public class ZenviRioOver
{
	public string m_url;
	public int m_playerId;
	public string m_name;
	public int m_scroe;

	/// <summary>
	/// The form keys are fixed. m_playerId is sent under the key "planeId", m_scroe as "score" and
	/// m_name as "name".
	/// </summary>
	public WWWForm OnGetForm()
	{
		WWWForm gameOver = new WWWForm();
		gameOver.AddField("planeId",m_playerId);
		gameOver.AddField("score",m_scroe);
		gameOver.AddField("name",m_name);
		return gameOver;
	}

	/// <summary>
	/// The capital O means this is a separate method, not an override of object.ToString, so string
	/// conversion of the object does not use it.
	/// </summary>
	public string TOString()
	{
		return m_url;
	}

}

public class ZenviRioOverCallBackPara
{
	public int result;
	public TPProp[] props;
	public int golden;
	/// <summary>
	/// This uses the TPDebris shape (debrisID, number, price), the same one found in the login and
	/// pet info responses.
	/// </summary>
	public TPDebris[] debrises;
}

public class TPProp{
	public int propId;
	public int num;
}
#endregion

#region -玩家购买飞机
public class TPPlaneBuy
{
	public int result;
	public int planeLv;
	public int gold;
	public int diamond;
	public int scoreAdd;
	public int goldAdd;
	public int bombMax;
	public int fire;
	public int levelMax;
}
#endregion

#region -飞机信息
public class TPPlaneInfo
{
	public int planeId;
	public int own;
	public int planeLv;
	public int scoreAdd;
	public int moneyAdd;
	public int bombNum;
	public int fire;
	public int levelMax;
}

public class TPPlayerInfo
{
	public int result;
	public TPRankInfo playerRank;
}
#endregion

#region -获取排行榜数据
public class TPRankReturnData
{
	public TPRankInfo[] ranks;
	public int result;
}

public class TPLadderTopData
{
	public TPRankInfo[] playerRanks;
	public int result;
}
#endregion

#region -玩家数据
public class TPRankInfo
{
	public int groupId;
	public int rank;
	public string name;
	public int planeLv;
	public int planeId;
	public int score;
	public string time;
}
#endregion

#region -道具
public class TPPropInfo
{
	public int propId;
	public int Count;
}
#endregion

#region -玩家登陆实体类
public class TPLoginInfo
{
	/// <summary>
	/// This is a read-only property that always returns the login path. OnLogin appends it to
	/// loginBaseUrl.
	/// </summary>
	public string m_loginUrl { get { return  "fjusr/login.htm"; }}
	public string m_userName;
	public int m_userId;
	public string m_sid;
}
#endregion

#region -成就完成奖励
public class TPRankAward
{
	public int result;
	public int golden;
	public int dimond;
	public TPPropInfo[] prop;
}
#endregion

#region - 获取钻石订单前构建
public class TPOrderInfo
{
	public int result;
	public int gold;
	public int diamond;
}
#endregion

#region - 获取宠物信息
public class TPPetNet
{
	public string m_url;
	public string m_playerId;
	public int m_sid;
	public int m_c;
	public int m_pType;

	/// <summary>
	/// sid, c and pType are read from TPCommonManager when the form is built, not from this
	/// object's m_sid, m_c and m_pType. Those statics must therefore be set before the call.
	/// </summary>
	public WWWForm OnGetForm()
	{
		WWWForm gameOver = new WWWForm();
		gameOver.AddField("playerId",m_playerId);
		gameOver.AddField("sid", TPCommonManager.s_sid);
		gameOver.AddField ("c", TPCommonManager.s_c);
		gameOver.AddField ("pType", TPCommonManager.s_pType);
		return gameOver;
	}
	
	public string TOString()
	{
		// Callers get the relative request path from here. This class's m_url field is not read by
		// OnGetForm or TOString.
		return "fj/playerWingmanInfo.htm";
	}
}
#endregion

#region - 升级宠物
public class TPPetUpdateNet
{
	public string m_url;
	public string m_playerId;
	public int m_wingmanId;
	public int m_sid;
	public int m_c;
	public int m_pType;
	public int m_debrisID;
	public int m_debrisNum;
	/// <summary>
	/// On top of the fields TPPetNet sends, this adds wingmanID, debrisID and debrisNum. Key
	/// casing, such as "wingmanID", must match what the server reads.
	/// </summary>
	public WWWForm OnGetForm()
	{
		WWWForm gameOver = new WWWForm();
		gameOver.AddField("playerId",m_playerId);
		gameOver.AddField("wingmanID", m_wingmanId);
		gameOver.AddField("sid", TPCommonManager.s_sid);
		gameOver.AddField ("c", TPCommonManager.s_c);
		gameOver.AddField ("pType", TPCommonManager.s_pType);
		gameOver.AddField ("debrisID", m_debrisID);
		gameOver.AddField ("debrisNum", m_debrisNum);
		return gameOver;
	}
	
	public string TOString()
	{
		return "fj/upWingman.htm";
	}
}
#endregion

#region - 宠物出战设置
public class TPPetFightNet
{
	public string m_url;
	public string m_playerId;
	public int m_wingmanId;
	public int m_sid;
	public int m_c;
	public int m_pType;
	/// <summary>
	/// This sends the same identity and session fields as the upgrade form, without the debris
	/// fields.
	/// </summary>
	public WWWForm OnGetForm()
	{
		WWWForm gameOver = new WWWForm();
		gameOver.AddField("playerId",m_playerId);
		gameOver.AddField("wingmanID", m_wingmanId);
		gameOver.AddField("sid", TPCommonManager.s_sid);
		gameOver.AddField ("c", TPCommonManager.s_c);
		gameOver.AddField ("pType", TPCommonManager.s_pType);
		return gameOver;
	}
	
	public string TOString()
	{
		return "fj/isFightWingman.htm";
	}
}
#endregion

#region - 购买宠物
public class TPPetBuyNet
{
	/// <summary>
	/// The initial value equals the path that TOString returns.
	/// </summary>
	public string m_url = "fj/buyWingman.htm";
	public string m_playerId;  
	public int m_wingmanId;
	public int m_debrisID;
	public int m_debrisNum;
	public int m_sid;
	public int m_c;
	public int m_pType;

	public int m_gold;
	public int m_dia;
	
	/// <summary>
	/// m_gold and m_dia are not put into the form. Only the player, wingman, session and debris
	/// fields are sent.
	/// </summary>
	public WWWForm OnGetForm()
	{
		WWWForm gameOver = new WWWForm();
		gameOver.AddField("playerId",m_playerId);
		gameOver.AddField("wingmanID", m_wingmanId);
		gameOver.AddField("sid", TPCommonManager.s_sid);
		gameOver.AddField ("c", TPCommonManager.s_c);
		gameOver.AddField ("pType", TPCommonManager.s_pType);
		gameOver.AddField ("debrisID", m_debrisID);
		gameOver.AddField ("debrisNum", m_debrisNum);
		return gameOver;
	}
	
	public string TOString()
	{
		return  "fj/buyWingman.htm";
	}
}
#endregion

#region - 购买碎片
public class TPBuyDebrisNet
{
	public string m_url = "fj/buyDebris.htm";
	public string m_playerId;  
	public int m_debrisID;
	public int m_debrisNum;
	public int m_sid;
	public int m_c;
	public int m_pType;
	public int m_gold;
	public int m_dia;

	/// <summary>
	/// Here the debris amount is posted under the key "debrisCount", while the wingman forms use
	/// "debrisNum" for the same kind of value.
	/// </summary>
	public WWWForm OnGetForm()
	{
		WWWForm gameOver = new WWWForm();
		gameOver.AddField("playerId",m_playerId);
		gameOver.AddField("sid", TPCommonManager.s_sid);
		gameOver.AddField ("c", TPCommonManager.s_c);
		gameOver.AddField ("pType", TPCommonManager.s_pType);
		gameOver.AddField ("debrisID", m_debrisID);
		gameOver.AddField ("debrisCount", m_debrisNum);
		return gameOver;
	}
	
	public string TOString()
	{
		return  "fj/buyDebris.htm";
	}
}
#endregion

#region - 进阶宠物-请求
public class TPPetAdvanceNet
{
	public string m_url = "fj/buyWingman.htm";
	public string m_playerId;  
	public int m_wingmanId;
	public int m_debrisID;
	public int m_debrisNum;
	public int m_sid;
	public int m_c;
	public int m_pType;
	public int m_gold;
	public int m_dia;

	/// <summary>
	/// The form fields and the returned path are identical to those of TPPetBuyNet.
	/// </summary>
	public WWWForm OnGetForm()
	{
		WWWForm gameOver = new WWWForm();
		gameOver.AddField("playerId",m_playerId);
		gameOver.AddField("wingmanID", m_wingmanId);
		gameOver.AddField("sid", TPCommonManager.s_sid);
		gameOver.AddField ("c", TPCommonManager.s_c);
		gameOver.AddField ("pType", TPCommonManager.s_pType);
		gameOver.AddField ("debrisID", m_debrisID);
		gameOver.AddField ("debrisNum", m_debrisNum);
		return gameOver;
	}
	
	public string TOString()
	{
		return  "fj/buyWingman.htm";
	}
}
#endregion

#region - 宠物相关实体类
/// <summary>
/// 返回宠物数据
/// </summary>
public class TPPetInfo
{
	/// <summary>
	/// 请求返回值
	/// </summary>
	public int result;
	/// <summary>
	/// 宠物数据
	/// </summary>
	public TPWingman[] wingmans;
	public TPDebris[] debrises;
}

/// <summary>
/// This shape is shared by TPLoginPara.wingmans, TPPetInfo.wingmans and TPUpgradeWingman.wingman,
/// so a change to a field affects all three responses.
/// </summary>
public class TPWingman
{
	/// <summary>
	/// 宠物所在的位置
	/// </summary>
	public int seriaID;
	/// <summary>
	/// 宠物ID
	/// </summary>
	public int wingmanID;
	/// <summary>
	/// 级别
	/// </summary>
	public int level;
	/// <summary>
	/// 加成倍率
	/// </summary>
	public float fireAdd;
	/// <summary>
	/// 加成数值
	/// </summary>
	public int fireNum;
	/// <summary>
	/// 金币购买价格
	/// </summary>
	public int goldbuy;
	/// <summary>
	/// 钻石购买价
	/// </summary>
	public int moneybuy;
	/// <summary>
	/// 是不是拥有
	/// </summary>
	public int isOwn;
	/// <summary>
	/// 下一级所需金币
	/// </summary>
	public int goldNext;
	/// <summary>
	/// 是否是满级
	/// </summary>
	public int isMax;
	/// <summary>
	/// 是否战斗状态
	/// </summary>
	public int isFight;
	/// <summary>
	/// Declaring the parameterized constructor below removes the implicit default one. This
	/// explicit empty constructor keeps a parameterless way to create instances, which JsonMapper
	/// uses.
	/// </summary>
	public TPWingman(){}
	/// <summary>
	/// upGold is stored in goldNext. seriaID, isOwn and isFight are not parameters and stay 0.
	/// </summary>
	public TPWingman(int wingmanID, int level, float fireAdd, int fireNum, int upGold, int isMax, int goldbuy, int moneybuy)
	{
		this.wingmanID = wingmanID;
		this.level = level;
		this.fireAdd =fireAdd;
		this.fireNum = fireNum;
		this.goldNext = upGold;
		this.isMax = isMax;
		this.goldbuy = goldbuy;
		this.moneybuy = moneybuy;
	}

}

/// <summary>
/// This is the debris shape with debrisNum, used by TPEndBossStyleParam.
/// </summary>
public class TPDebrises
{
	public int debrisID;
	public int debrisNum;
}

/// <summary>
/// This is the debris shape with number and price, used by login, pet info, wingman upgrade and
/// game-over responses.
/// </summary>
public class TPDebris
{
	public int debrisID;
	public int number;
	public int price;
}
#endregion

#region - 宠物相关返回值
// 宠物升级返回值
public class TPUpgradeWingman
{
	public int result;
	/// <summary>
	/// Only the single upgraded wingman and one debris entry are returned, not the full lists found
	/// in TPPetInfo.
	/// </summary>
	public TPWingman wingman;
	public TPDebris debris;
	public int gold;
	public int diamond;
}

// 宠物是否出战返回值
public class TPFightWingman
{
	public int result;
}

// 宠物购买返回值
public class TPBuyWingman
{
	public int result;
	public int gold;
	public int diamond;
	public int debrisID;
	public int number;
}

// 碎片购买返回值
public class TPBuyDebris
{
	public int result;
	public int debrisID;
	public int number;
	public int diamond;
}

// 宠物进阶返回
public class TPPetAdvance
{
	public int result;
	public int debrisID;
	public int number;
}
#endregion

}
