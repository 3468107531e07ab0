// Stand-in for the game's HTTP server, on 127.0.0.1 at the port given on the command line. It keeps
// what the game sends in memory (uploaded names and scores; each player's gold, diamonds, planes,
// bombs and awards due) and answers each request the game makes with the game's own reply classes
// (NetManager.cs) written by LitJson, computed from what it holds. Requests are told apart by the
// last part of their path, so any base path works:
//   upload.htm / update.htm (name, score, planeId)  -> ZenviRioOverCallBackPara
//   detailRank.htm (name) -> TPPlayerInfo           groupRank.htm (groupId) -> TPLadderTopData
//   rankAward.htm / getAward.htm (playerId)         -> TPRankAward
//   login.htm, buyPlane.htm, upPlane.htm (playerId, planeId) -> TPLoginPara, TPPlaneBuy
//   the base itself (rankstart, rankend)            -> TPRankReturnData
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using LitJson;
using UnityEngine;

public class GameServer
{
    /// <summary>Players in one ladder group; past group 50 everyone is in group 51, the reserve.</summary>
    public const int GroupSize = 100;

    private class Account
    {
        public int gold;
        public int diamond;
        public int bombs;
        public Dictionary<int, int> planes = new Dictionary<int, int> { { 101, 0 } };
        public bool rankAwardDue;
        public bool ladderAwardDue;
    }

    private readonly HttpListener m_listener = new HttpListener();
    private readonly List<TPRankInfo> m_scores = new List<TPRankInfo>();
    private readonly Dictionary<string, Account> m_accounts = new Dictionary<string, Account>();
    private int m_sessions;

    public GameServer(int port)
    {
        m_listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
    }

    public static void Main(string[] args)
    {
        GameServer server = new GameServer(int.Parse(args[0]));
        server.Start();
        Console.WriteLine("game server at http://127.0.0.1:" + args[0] + "/");
        Thread.Sleep(Timeout.Infinite);
    }

    public void Start()
    {
        m_listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public void Stop()
    {
        m_listener.Close();
    }

    private void Serve()
    {
        while (true)
        {
            HttpListenerContext context;
            try
            {
                context = m_listener.GetContext();
            }
            catch (Exception)
            {
                return;
            }
            NameValueCollection p = HttpUtility.ParseQueryString(context.Request.Url.Query);
            using (StreamReader reader = new StreamReader(context.Request.InputStream))
                p.Add(HttpUtility.ParseQueryString(reader.ReadToEnd()));
            string path = context.Request.Url.AbsolutePath;
            Console.WriteLine(context.Request.HttpMethod + " " + path + " " + p);
            object reply;
            lock (this)
                reply = Answer(path.Substring(path.LastIndexOf('/') + 1), p);
            byte[] body = Encoding.UTF8.GetBytes(reply == null ? "not found" : JsonMapper.ToJson(reply));
            context.Response.StatusCode = reply == null ? 404 : 200;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }

    private object Answer(string request, NameValueCollection p)
    {
        switch (request)
        {
            case "upload.htm":
            case "update.htm":
                return Upload(request == "upload.htm", p["name"], int.Parse(p["score"]), int.Parse(p["planeId"]));
            case "detailRank.htm":
                TPPlayerInfo info = new TPPlayerInfo();
                info.playerRank = RankOf(p["name"]);
                info.result = info.playerRank == null ? 0 : 1;
                return info;
            case "groupRank.htm":
                TPLadderTopData group = new TPLadderTopData();
                group.playerRanks = Ranks(r => r.groupId == int.Parse(p["groupId"]));
                group.result = group.playerRanks.Length > 0 ? 1 : 0;
                return group;
            case "rankAward.htm":
            case "getAward.htm":
                return Award(request == "rankAward.htm", p["playerId"]);
            case "login.htm":
                return Login(p["playerId"]);
            case "buyPlane.htm":
            case "upPlane.htm":
                return Plane(request == "buyPlane.htm", AccountOf(p["playerId"]), int.Parse(p["planeId"]));
            case "":
                TPRankReturnData top = new TPRankReturnData();
                int start = int.Parse(p["rankstart"]);
                int end = int.Parse(p["rankend"]);
                top.ranks = Ranks(r => Position(r.name) >= start && Position(r.name) <= end);
                top.result = 1;
                return top;
        }
        return null;
    }

    /// <summary>upload.htm registers a new name (2 when it is taken); update.htm raises the best
    /// score of a registered one (3 when there is none).</summary>
    private ZenviRioOverCallBackPara Upload(bool isNew, string name, int score, int planeId)
    {
        ZenviRioOverCallBackPara reply = new ZenviRioOverCallBackPara();
        TPRankInfo entry = m_scores.Find(r => r.name == name);
        if (isNew == (entry != null))
        {
            reply.result = isNew ? 2 : 3;
            return reply;
        }
        if (entry == null)
        {
            entry = new TPRankInfo { name = name };
            m_scores.Add(entry);
        }
        entry.score = Math.Max(entry.score, score);
        entry.planeId = planeId;
        entry.time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        m_scores.Sort((a, b) => b.score.CompareTo(a.score));
        Account account = AccountOf(name);
        account.rankAwardDue = account.ladderAwardDue = true;
        reply.result = 1;
        return reply;
    }

    private int Position(string name)
    {
        return m_scores.FindIndex(r => r.name == name) + 1;
    }

    /// <summary>A name's entry with its ladder group and its rank in that group, or null.</summary>
    private TPRankInfo RankOf(string name)
    {
        int position = Position(name);
        if (position == 0)
            return null;
        TPRankInfo entry = m_scores[position - 1];
        int groupId = Math.Min((position - 1) / GroupSize + 1, 51);
        return new TPRankInfo { groupId = groupId, rank = position - (groupId - 1) * GroupSize, name = entry.name, planeId = entry.planeId, planeLv = entry.planeLv, score = entry.score, time = entry.time };
    }

    private TPRankInfo[] Ranks(Predicate<TPRankInfo> match)
    {
        List<TPRankInfo> ranks = new List<TPRankInfo>();
        foreach (TPRankInfo entry in m_scores)
        {
            TPRankInfo ranked = RankOf(entry.name);
            if (match(ranked))
                ranks.Add(ranked);
        }
        return ranks.ToArray();
    }

    private Account AccountOf(string playerId)
    {
        Account account;
        if (!m_accounts.TryGetValue(playerId, out account))
            m_accounts[playerId] = account = new Account();
        return account;
    }

    /// <summary>Each new score earns one rank award, 100 gold a place for the top ten
    /// (1000 for the first), and one ladder award, 52 - group diamonds and a bomb. The reply holds
    /// the new totals; result 0 when nothing is due.</summary>
    private TPRankAward Award(bool isRankAward, string playerId)
    {
        Account account = AccountOf(playerId);
        TPRankInfo rank = RankOf(playerId);
        TPRankAward reply = new TPRankAward();
        if (isRankAward && account.rankAwardDue && Position(playerId) <= 10)
        {
            account.gold += 100 * (11 - Position(playerId));
            account.rankAwardDue = false;
            reply.result = 1;
        }
        else if (!isRankAward && account.ladderAwardDue && rank != null)
        {
            account.diamond += 52 - rank.groupId;
            account.bombs++;
            account.ladderAwardDue = false;
            reply.result = 1;
        }
        reply.golden = account.gold;
        reply.dimond = account.diamond;
        reply.prop = new[] { new TPPropInfo { propId = 203, Count = account.bombs } };
        return reply;
    }

    private TPLoginPara Login(string playerId)
    {
        Account account = AccountOf(playerId);
        TPLoginPara reply = new TPLoginPara();
        reply.result = 1;
        reply.gold = account.gold;
        reply.diamond = account.diamond;
        reply.plane = new List<TPPlaneInfo>();
        foreach (int planeId in TPDataManager.Instance().m_planeData.Keys)
        {
            TPPlaneBuy stats = Stats(account, planeId);
            reply.plane.Add(new TPPlaneInfo { planeId = planeId, own = account.planes.ContainsKey(planeId) ? 1 : 0, planeLv = stats.planeLv, scoreAdd = stats.scoreAdd, bombNum = stats.bombMax, fire = stats.fire, levelMax = stats.levelMax });
        }
        reply.prop = new List<TPPropInfo> { new TPPropInfo { propId = 203, Count = account.bombs } };
        reply.playerRank = reply.ladderRank = RankOf(playerId);
        int position = Position(playerId);
        reply.topNumber = position;
        reply.historyMaxScore = position == 0 ? 0 : m_scores[position - 1].score;
        reply.playerFront10 = new List<TPRankInfo>(Ranks(r => position > 0 && Position(r.name) >= position - 10 && Position(r.name) < position));
        reply.playerBehind10 = new List<TPRankInfo>(Ranks(r => position > 0 && Position(r.name) > position && Position(r.name) <= position + 10));
        reply.isGrantRankAward = account.rankAwardDue ? 1 : 0;
        reply.wingmans = new TPWingman[0];
        reply.debrises = new TPDebris[0];
        reply.sid = (++m_sessions).ToString();
        return reply;
    }

    /// <summary>A plane's stats at the account's level, from the game's own plane table.</summary>
    private static TPPlaneBuy Stats(Account account, int planeId)
    {
        TPPlaneBuy stats = new TPPlaneBuy();
        Dictionary<int, TPPlaneDataInfo> levels = TPDataManager.Instance().m_planeData[planeId].m_levelMoney;
        account.planes.TryGetValue(planeId, out stats.planeLv);
        stats.fire = levels[stats.planeLv].fireAdd;
        stats.scoreAdd = int.Parse(levels[stats.planeLv].scoreAdd.TrimEnd('%'));
        stats.bombMax = levels[stats.planeLv].bombHit;
        stats.levelMax = levels.Count - 1;
        stats.gold = account.gold;
        stats.diamond = account.diamond;
        return stats;
    }

    /// <summary>Buys a plane at its price in the game's table ("G50000" gold, "D500" diamonds) or
    /// raises an owned one a level for its level's gold; result 0 when refused.</summary>
    private static TPPlaneBuy Plane(bool buy, Account account, int planeId)
    {
        TPDataManager data = TPDataManager.Instance();
        bool owned = account.planes.TryGetValue(planeId, out int level);
        int result = 0;
        if (buy && !owned && data.m_buyPlaneMoney.ContainsKey(planeId))
        {
            string price = data.m_buyPlaneMoney[planeId];
            int cost = int.Parse(price.Substring(1));
            ref int money = ref (price[0] == 'G' ? ref account.gold : ref account.diamond);
            if (money >= cost)
            {
                money -= cost;
                account.planes[planeId] = 0;
                result = 1;
            }
        }
        else if (!buy && owned && level < data.m_planeData[planeId].m_levelMoney.Count - 1)
        {
            int cost = int.Parse(data.m_planeData[planeId].m_levelMoney[level].nextMoney);
            if (account.gold >= cost)
            {
                account.gold -= cost;
                account.planes[planeId] = level + 1;
                result = 1;
            }
        }
        TPPlaneBuy reply = Stats(account, planeId);
        reply.result = result;
        return reply;
    }
}
