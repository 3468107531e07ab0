using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using UnityEngine;

/// <summary>
/// Keeps TPCommonManager's wingman and shard lists in two XML files under
/// Application.persistentDataPath. A wingman is saved as its place in TPDataManager's level table
/// (seriaID, 1 for level 0), whether it is owned and whether it fights; reading or writing it
/// refreshes its entry from that table row.
/// </summary>
public class XMLManager
{
    private static XMLManager m_xmlManager = null;

    public static XMLManager GetInstances()
    {
        if (m_xmlManager == null)
        {
            m_xmlManager = new XMLManager();
        }
        return m_xmlManager;
    }

    private string WingmanPath
    {
        get { return Path.Combine(Application.persistentDataPath, "Wingman.xml"); }
    }

    private string DebrisPath
    {
        get { return Path.Combine(Application.persistentDataPath, "Debris.xml"); }
    }

    /// <summary>
    /// Fills s_wingmanInfo with every wingman of the level table, as the file saved it.
    /// </summary>
    public void ReadWingmanFile()
    {
        Dictionary<int, XElement> saved = new Dictionary<int, XElement>();
        if (File.Exists(WingmanPath))
        {
            foreach (XElement e in XDocument.Load(WingmanPath).Root.Elements("Wingman"))
            {
                saved[(int)e.Attribute("wingmanID")] = e;
            }
        }
        TPCommonManager.s_wingmanInfo.Clear();
        foreach (KeyValuePair<int, Dictionary<int, TPWingman>> table in TPDataManager.Instance().m_wingmanInfo)
        {
            TPWingman wingman = new TPWingman();
            wingman.seriaID = 1;
            XElement e;
            if (saved.TryGetValue(table.Key, out e))
            {
                wingman.seriaID = (int)e.Attribute("seriaID");
                wingman.isOwn = (int)e.Attribute("isOwn");
                wingman.isFight = (int)e.Attribute("isFight");
            }
            TPCommonManager.s_wingmanInfo[table.Key] = OnRefresh(table.Key, wingman);
        }
    }

    public void WriteWingmanFile()
    {
        foreach (int id in new List<int>(TPCommonManager.s_wingmanInfo.Keys))
        {
            TPCommonManager.s_wingmanInfo[id] = OnRefresh(id, TPCommonManager.s_wingmanInfo[id]);
        }
        OnSaveWingman();
    }

    public void WriteWingmanFile(int wingmanID)
    {
        TPCommonManager.s_wingmanInfo[wingmanID] = OnRefresh(wingmanID, TPCommonManager.s_wingmanInfo[wingmanID]);
        OnSaveWingman();
    }

    /// <summary>
    /// The level table's row for the wingman's seriaID, with its saved state; a seriaID past the
    /// table stays at the last row.
    /// </summary>
    private TPWingman OnRefresh(int wingmanID, TPWingman state)
    {
        Dictionary<int, TPWingman> table = TPDataManager.Instance().m_wingmanInfo[wingmanID];
        int seriaID = Mathf.Min(Mathf.Max(state.seriaID, 1), table.Count);
        TPWingman row = table[seriaID];
        TPWingman wingman = new TPWingman(row.wingmanID, row.level, row.fireAdd, row.fireNum, row.goldNext, row.isMax, table[1].goldbuy, table[1].moneybuy);
        wingman.seriaID = seriaID;
        wingman.isOwn = state.isOwn;
        wingman.isFight = state.isFight;
        return wingman;
    }

    private void OnSaveWingman()
    {
        XElement root = new XElement("Wingmans");
        foreach (TPWingman w in TPCommonManager.s_wingmanInfo.Values)
        {
            root.Add(new XElement("Wingman", new XAttribute("wingmanID", w.wingmanID), new XAttribute("seriaID", w.seriaID),
                new XAttribute("isOwn", w.isOwn), new XAttribute("isFight", w.isFight)));
        }
        new XDocument(root).Save(WingmanPath);
    }

    /// <summary>
    /// Fills s_debris with the shards the file saved.
    /// </summary>
    public void ReadDebrisFile()
    {
        TPCommonManager.s_debris.Clear();
        if (!File.Exists(DebrisPath))
        {
            return;
        }
        foreach (XElement e in XDocument.Load(DebrisPath).Root.Elements("Debris"))
        {
            TPDebris debris = new TPDebris();
            debris.debrisID = (int)e.Attribute("debrisID");
            debris.number = (int)e.Attribute("number");
            debris.price = (int)e.Attribute("price");
            TPCommonManager.s_debris[debris.debrisID] = debris;
        }
    }

    public void WriteDebrisFile()
    {
        XElement root = new XElement("Debrises");
        foreach (TPDebris d in TPCommonManager.s_debris.Values)
        {
            root.Add(new XElement("Debris", new XAttribute("debrisID", d.debrisID), new XAttribute("number", d.number), new XAttribute("price", d.price)));
        }
        new XDocument(root).Save(DebrisPath);
    }
}
