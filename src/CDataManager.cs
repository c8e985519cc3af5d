using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// A level's free item: ItemId (1-based item number, 3/6/7/8/9 have icons everywhere) and count.
/// </summary>
public struct RItemData
{
    public int ItemId;
    public int ItemNum;
}

/// <summary>
/// A level's hidden-treasure awards: three ids (1/2/4/5) with their odds in percent.
/// </summary>
public struct RAwardData
{
    public int AwardId1;
    public int AwardOdds1;
    public int AwardId2;
    public int AwardOdds2;
    public int AwardId3;
    public int AwardOdds3;
}

/// <summary>
/// 读表: the per-level table Resources/LevelTable.txt, one line per level
/// (id, itemId, itemNum, awardId1, odds1, awardId2, odds2, awardId3, odds3; '#' starts a comment).
/// </summary>
public class CDataManager
{
    private Dictionary<ushort, RItemData> m_ItemData = new Dictionary<ushort, RItemData>();
    private Dictionary<ushort, RAwardData> m_AwardData = new Dictionary<ushort, RAwardData>();

    public CDataManager()
    {
        foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "LevelTable.txt")))
        {
            if (line.Trim().Length == 0 || line.StartsWith("#"))
            {
                continue;
            }
            string[] cell = line.Split(',');
            int[] values = new int[cell.Length];
            for (int i = 0; i < cell.Length; i++)
            {
                values[i] = int.Parse(cell[i].Trim());
            }
            ushort id = (ushort)values[0];
            m_ItemData[id] = new RItemData { ItemId = values[1], ItemNum = values[2] };
            m_AwardData[id] = new RAwardData { AwardId1 = values[3], AwardOdds1 = values[4], AwardId2 = values[5], AwardOdds2 = values[6], AwardId3 = values[7], AwardOdds3 = values[8] };
        }
    }

    /// <summary>
    /// A level not in the table gives no item (ItemNum 0).
    /// </summary>
    public RItemData GetItemDataByLevelID(ushort levelId)
    {
        RItemData data;
        m_ItemData.TryGetValue(levelId, out data);
        return data;
    }

    /// <summary>
    /// A level not in the table gives no award (ids 0).
    /// </summary>
    public RAwardData GetAwardDataByLevelID(ushort levelId)
    {
        RAwardData data;
        m_AwardData.TryGetValue(levelId, out data);
        return data;
    }
}
