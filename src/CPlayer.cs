/*
 * Holds one player's state during a level: position and facing, fixed slot arrays for keys, hidden
 * items and unlocked doors, tool entries, and counters. A free slot holds 0 in the key and item
 * arrays and string.Empty in the door array. The Add methods fill the first free slot and drop the
 * value when no slot is free, and the lookups scan every slot. CleanData clears all three arrays,
 * and CleanDataForFuhuo clears only the doors. A new string array holds nulls, not string.Empty,
 * so doors can be added only after one of these resets has run. CountHideItemNum rebuilds
 * GetTreasureCount from saved data, not from these slots.
 */
using UnityEngine;
public class CPlayer //玩家角色
{
    private  float m_PlayerPosY;                       //玩家Y

    
    public int PowerValue;                   //玩家的体力值
    private bool m_Passed;                   //玩家是否失败
    private int money;                          //玩家的金钱数

    public int MaxLevelPass;                  //玩家的目前的最大关卡数 4-5   是按照第几关算的范围是（1-30）

    public string FromWhereToShop;                  //最近是从哪个界面进入的商店

    private int[] hidegoodsinlevel = new int[4];
    private float m_PlayerPosX = 10; //玩家的最新位置(距离舞台中心点距离)）

    /// <summary>
    /// The default (1, 1) has a length of about 1.414, not 1.
    /// </summary>
    private Vector2 m_PlayerDirection = new Vector2(1, 1);//玩家最新的朝向
    private int[] keyid = new int[10];

    ToolsInfoUseless[] tools = new ToolsInfoUseless[8];
    /// <summary>
    /// A single slot, which other code reads as LevelInfo[0].
    /// </summary>
    private LevelInfo[] m_LevelInfo=new LevelInfo[1];
    private int m_NpcPassedCount;               //玩家单次打败的NPC的数量

    private int m_ToolsThrowCount;              //玩家道具使用的数量

    public int PlayerStarTotal = 0;                //玩家拥有的星星总数

    public int GetTreasureCount = 0;               //找到的宝物数量

    public bool isPassSteal;                        //是否已经过偷窃关卡

    public int BestScore;                       //历史最高成绩
    private string[] unlockeddoor = new string[10];
    public CPlayer()
    {
    }


    /// <summary>
    /// Recounts treasures from the saved data, then numbers the tools 0 to 7 by their index; the
    /// loop bound 8 matches the length of the tools array.
    /// </summary>
    public void Init()
    {
        CountHideItemNum();
        for (int i = 0; i < 8; i++)
        {
            ToolsInfo[i].toolsId = i;
            
        }
    }

    //计算已经发现的宝物的数量
    public void CountHideItemNum()
    {
        GetTreasureCount = 0;
        // Walks 30 levels of 4 items each, so at most 120 entries can count, and the saved data
        // must hold at least that many or the indexing throws. Only a value of exactly 1 counts:
        // items {1, 0, 1, 2} in one level add 2.
        for (int levelindex = 0; levelindex < 30; levelindex++)
        {
            for (int itemindex = 0; itemindex < 4; itemindex++)
            {
                if (Global.DataMgr.GetSavedData().LData[levelindex].HideItem[itemindex] == 1)
                {
                    GetTreasureCount += 1;
                }
            }
        }
    }

    public void CleanData()
    {
        //清空隐藏物资信息
        for (int itemindex = 0; itemindex < hidegoodsinlevel.Length; itemindex++)
        {
            hidegoodsinlevel[itemindex] = 0;
        }

        //清空钥匙信息
        for (int keyindex = 0; keyindex < keyid.Length; keyindex++)
        {
            keyid[keyindex] = 0;
        }

        // Door slots become string.Empty here, which is the marker AddUnLockedDoor looks for.
        for (int doorindex = 0; doorindex < unlockeddoor.Length; doorindex++)
        {
            //清空已解锁门的信息
            unlockeddoor[doorindex] = string.Empty;
        }



        //复位值 
        m_Passed = false;
    }
    /// <summary>
    /// Clears only the doors and the Passed flag; collected keys and hidden items stay.
    /// </summary>
    public void CleanDataForFuhuo()
    {
        for (int doorindex = 0; doorindex < unlockeddoor.Length; doorindex++)
        {
            //清空已解锁门的信息
            unlockeddoor[doorindex] = string.Empty;
        }



        //复位值 
        m_Passed = false; 
    }


    /// <summary>
    /// Stores keyId in the first free slot; when all 10 are taken the key is silently dropped, and
    /// duplicates are not checked.
    /// </summary>
    public void AddKey(int keyId)
    {
        for (int i = 0; i < keyid.Length; i++)
        {
            if (keyid[i] == 0)
            {
                keyid[i] = keyId;
                break;
            }
        }
    }

    /// <summary>
    /// Uses the same first-free-slot rule as AddKey over 4 slots. A fifth item is dropped, and an
    /// itemId of 0 leaves its slot looking free.
    /// </summary>
    public void AddHideItem(int itemId)
    {
        for (int i = 0; i < hidegoodsinlevel.Length; i++)
        {
            if (hidegoodsinlevel[i] == 0)
            {
                hidegoodsinlevel[i] = itemId;
                break;
            }
        }
    }


    public void AddUnLockedDoor(string door)
    {
        for (int i = 0; i < unlockeddoor.Length; i++)
        {
            // A fresh array holds null, which does not equal string.Empty, so this matches nothing
            // until CleanData or CleanDataForFuhuo has filled the slots.
            if (unlockeddoor[i] == string.Empty)
            {
                unlockeddoor[i] = door;
                break;
            }
        }
    }

    public bool DoorUnlocked(string door)
    {
        for (int i = 0; i < unlockeddoor.Length; i++)
        {
            if (unlockeddoor[i] == door)
            {
                return true;
            }
        }
        return false;
    }
    public bool KeyExist(string keyName)
    {
        for (int i = 0; i < keyid.Length; i++)
        {
            // Ids are compared as text, so a stored 3 matches "key3". Free slots hold 0, so "key0"
            // matches whenever any slot is free.
            if ("key" + keyid[i].ToString() == keyName)
            {
                return true;
            }
        }
        return false;
    }
    public bool isHaveKey()
    {
        // True when any slot holds a nonzero id.
        for (int i = 0; i < keyid.Length; i++)
        {
            if (keyid[i] != 0)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Only the last character of itemName is compared, so "item12" and "b2" both match a stored 2
    /// and ids of 10 or more never match.
    /// </summary>
    public bool HideItemExist(string itemName)
    {
        // Guards the index below, because an empty name would read position -1.
        if (itemName == string.Empty)
        {
            return false;
        }
        for (int i = 0; i < hidegoodsinlevel.Length; i++)
        {
            string lastChar = itemName[itemName.Length - 1].ToString();

            if (hidegoodsinlevel[i].ToString() == lastChar)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    ///增加玩家的金钱
    /// </summary>
    public void AddPlayerMoney(int getgold)
    {
        // The amount goes to stored data through IM; the Money property of this class is not
        // changed here. The form then shows the amount in its text.
        Global.DataMgr.IM.AddMoney(getgold);//存储数据
        Global.TipsFormMgr.OpenForm(null, "恭喜你通過免費途徑獲得了" + getgold + "金幣", false, "確定", "OnClickYes", "取消", "OnClickNo");
    }

    //------------------------------------------------------------------------------------------------------------
    #region 属性
    /// <summary>
    /// 玩家是否失败
    /// </summary>
    public bool Passed
    {
        get { return m_Passed; }
        set { m_Passed = value; }
    }

    /// <summary>
    /// 玩家金钱属性
    /// </summary>
    public int Money
    {
        get { return money; }
        set { money = value; }
    }

    /// <summary>
    /// 玩家身上藏的物品
    /// </summary>
    public int[] HideGoodsInLevel
    {
        get { return hidegoodsinlevel; }
        set { hidegoodsinlevel = value; }
    }

    public LevelInfo[] LevelInfo
    {
        get { return m_LevelInfo; }
        set { m_LevelInfo = value; }
    }

    public ToolsInfoUseless[] ToolsInfo
    {
        get { return tools; }
        set { tools = value; }
    }



    /// <summary>
    /// 玩家位置：x坐标
    /// </summary>
    public float PlayerPosX
    {
        get { return m_PlayerPosX; }
        set { m_PlayerPosX = value; }
    }

    /// <summary>
    /// 玩家位置：y坐标
    /// </summary>
    public float PlayerPosY
    {
        get { return m_PlayerPosY; }
        set { m_PlayerPosY = value; }
    }

    /// <summary>
    /// 玩家方向
    /// </summary>
    public Vector2 PlayerDirection
    {
        get { return m_PlayerDirection; }
        set { m_PlayerDirection = value; }
    }

    /// <summary>
    /// 玩家打败npc的数量：
    /// </summary>
    public int NpcPassedCount
    {
        get { return m_NpcPassedCount; }
        set
        {
            // Only raises the count: assigning 3 after 5 keeps 5, so the count cannot be lowered
            // through this setter.
            if (value > m_NpcPassedCount)
            {
                m_NpcPassedCount = value;
            }
        }
    }

    /// <summary>
    /// 玩家道具使用数量：
    /// </summary>
    public int ToolsThrowCount
    {
        get { return m_ToolsThrowCount; }
        set
        {
            // Follows the same raise-only rule, and each rise is also written to PlayerPrefs under
            // "ToolsThrowCount". A value that is not higher is neither kept nor saved.
            if (value > m_ToolsThrowCount)
            {
                m_ToolsThrowCount = value;
                PlayerPrefs.SetInt("ToolsThrowCount", value);//存储数据
            }
        }
    }
    #endregion
    //--------------------------------------------------------------------------------------------------
}

//主角类

public class CRole : CPlayer
{

}
