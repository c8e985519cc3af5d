using System.Text;
using UnityEngine;

/// <summary>
/// One level's saved progress, each value 0 or 1: the three stars, the four hidden items and the
/// level's treasure (BaoWu).
/// </summary>
public class LevelSavedData
{
    public int[] Star = new int[3];
    public int[] HideItem = new int[4];
    public int BaoWu;
}

/// <summary>
/// Saved progress of levels 1 to 30; LData[level - 1].
/// </summary>
public class SavedData
{
    public LevelSavedData[] LData = new LevelSavedData[DataManager.LevelCount];
}

/// <summary>
/// 存档管理: money and items (IM) and the progress of each level, kept in PlayerPrefs.
/// </summary>
public class DataManager
{
    public const int LevelCount = 30;
    private const string IMKey = "IMData";
    private const string LevelKey = "LevelData";

    /// <summary>
    /// A field, not a property: IMSaveData is a struct, so its methods must change this copy.
    /// </summary>
    public IMSaveData IM;
    private SavedData m_SavedData = new SavedData();

    public DataManager()
    {
        IM.SetDataStr = PlayerPrefs.GetString(IMKey);
        // Eight digits per level: three stars, four hidden items, the treasure. Levels past the
        // end of the stored string start empty.
        string str = PlayerPrefs.GetString(LevelKey);
        for (int i = 0; i < LevelCount; i++)
        {
            LevelSavedData data = new LevelSavedData();
            int pos = i * 8;
            for (int j = 0; j < 3; j++)
            {
                data.Star[j] = Digit(str, pos + j);
            }
            for (int j = 0; j < 4; j++)
            {
                data.HideItem[j] = Digit(str, pos + 3 + j);
            }
            data.BaoWu = Digit(str, pos + 7);
            m_SavedData.LData[i] = data;
        }
    }

    private int Digit(string str, int pos)
    {
        return pos < str.Length ? str[pos] - '0' : 0;
    }

    public SavedData GetSavedData()
    {
        return m_SavedData;
    }

    /// <summary>
    /// 保存存档
    /// </summary>
    public void SaveData()
    {
        PlayerPrefs.SetString(IMKey, IM.GetDataStr);
        StringBuilder str = new StringBuilder();
        foreach (LevelSavedData data in m_SavedData.LData)
        {
            foreach (int star in data.Star)
            {
                str.Append(star);
            }
            foreach (int item in data.HideItem)
            {
                str.Append(item);
            }
            str.Append(data.BaoWu);
        }
        PlayerPrefs.SetString(LevelKey, str.ToString());
        PlayerPrefs.Save();
    }

    public void ModefyStar(int levelIndex, int starIndex, int value)
    {
        m_SavedData.LData[levelIndex].Star[starIndex] = value;
    }

    /// <summary>
    /// 获得该关卡的宝物
    /// </summary>
    public void ModefySuccess(int levelIndex)
    {
        m_SavedData.LData[levelIndex].BaoWu = 1;
    }

    /// <summary>
    /// 获得隐藏物品
    /// </summary>
    public void ModefyHideItemData(int levelIndex, int itemIndex)
    {
        // The tutorial's treasure ("0-1") gives -1: the tutorial keeps no saved progress.
        if (levelIndex < 0)
        {
            return;
        }
        m_SavedData.LData[levelIndex].HideItem[itemIndex] = 1;
    }
}
