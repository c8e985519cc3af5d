/*
 * Holds money and 100 item counts, each stored twice: as a plain int, and as a decimal whose
 * integer part is the value and whose fraction holds the value's eight low digits reversed. Every
 * ChangeMoney and ChangeItme call first runs Contrast, which restores the int from the decimal if
 * the pair disagree, then applies the change and rewrites the decimal through SyncValue. Item
 * numbers 1 to 12 and ToolsID values are remapped to storage slots. GetDataStr and SetDataStr turn
 * the whole state into and out of a length-prefixed string. The arrays are created lazily by
 * CheckValue, since a default struct has them null.
 */
using System.Runtime.InteropServices;
using System;

[Serializable]
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public  struct IMSaveData
{
    /// <summary>
    /// 金钱/等等 所有显示的内容
    /// </summary>
    private int Money;
    private Decimal RealMoney;           //真实记录
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
    private int[]	Itme;               //显示值
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
    private Decimal[] RealItme;         //真实值

    //校验值 位数
    private static readonly int NumLength = 100000000;

    /// <summary>
    /// 反转一个值的几位数
    /// </summary>
    /// <param name="Correct"></param>
    /// <returns></returns>
    private int ReverseOrder(int Correct)
    {
        // Reads the low eight digits least-significant first: 123 becomes 32100000, and 32100000
        // becomes 123; higher digits are dropped.
        int ReverseNum = 0;
        int NumDegree = NumLength;
        while (NumDegree > 1)
        {
            ReverseNum *= 10;
            ReverseNum += Correct % 10;  //把个位数加上
            Correct = Correct / 10;    //向前进一位
            NumDegree = NumDegree / 10;
        }
        return ReverseNum;
    }

    /// <summary>
    /// 校验
    /// </summary>
    /// <param name="ShowValue"></param>
    /// <param name="RealValue"></param>
    /// <returns></returns>
    private bool Contrast(ref  int ShowValue, ref Decimal RealValue)
    {
        // Tmp1 is the integer part and Tmp2 the reversed fraction; for 123.321 both are 123, so a
        // shown value of 123 passes.
        int Tmp1 = (int)RealValue;
        int Tmp2 = (int)((RealValue - Tmp1) * NumLength);     //数字进行放大
        Tmp2 = ReverseOrder(Tmp2);   //倒位数  便于做校验
        if (ShowValue == Tmp1 && ShowValue == Tmp2 && Tmp2 == Tmp1)
        {
            return true;
        }
        // On a mismatch the fraction's copy wins and the decimal is rebuilt from it, so the return
        // value is informative only; callers here ignore it.
        ShowValue = Tmp2;
        SyncValue(ref ShowValue, ref RealValue);  //同步修改两个值
        return false;
    }

    private void SyncValue(ref  int ShowValue, ref Decimal RealValue)
    {
        // Rebuilds the decimal from the int: 123 gives 123 + 32100000/100000000 = 123.321.
        RealValue = 0;
        RealValue += ShowValue;
        int Tmp = ReverseOrder(ShowValue);   //校验位取反
        RealValue += (Tmp / (Decimal)NumLength);
    }

    private void AddValueToSB<T>(ref System.Text.StringBuilder SB, T Value)
    {
        // Writes a two-digit length, then the text: 123 becomes "03123" and 123.321 becomes
        // "07123.321".
        string Tmp  = Convert.ToString(Value);
        SB.Append((Tmp.Length).ToString("D2"));
        SB.Append(Tmp);
    }

    private T GetValueFormStr<T>(ref  string Str)
    {
        try
        {
            // Consumes one field from the front of Str; any failure returns zero of T, and Str is
            // left untouched only when the failure comes before Remove.
            string Tmp = Str.Substring(0, 2);
            int StrLength = Convert.ToInt32(Tmp);
            string ReturnStr = Str.Substring(2, StrLength);
            Str = Str.Remove(0, 2 + StrLength);
            return (T)Convert.ChangeType(ReturnStr, typeof(T));
        }
        catch (Exception)
        {
            return (T)Convert.ChangeType("0", typeof(T));
        }
    }

    /// <summary>
    /// 获取数据包
    /// </summary>
    public string GetDataStr
    {
        get
        {
            //数据结构 数据长度 数据类型 值
            System.Text.StringBuilder Str = new System.Text.StringBuilder();
            // The order is the money pair, then item pairs from slot 99 down to 0; SetDataStr
            // reads them back in the same order.
            AddValueToSB<int>(ref Str, Money);
            AddValueToSB<Decimal>(ref Str, RealMoney);
            // Needed before the loop, because Itme is null in a struct that was never changed or
            // loaded.
            CheckValue();
            for (int i = Itme.Length - 1; i >= 0; i--)
            {
                // Each item writes its int before its decimal, matching the read loop.
                AddValueToSB<int>(ref Str, Itme[i]);
                AddValueToSB<Decimal>(ref Str, RealItme[i]);
            }
            return Str.ToString();
        }
    }

    //读档数据
    public string SetDataStr
    {
        set
        {
            // Loaded values are stored as read, without Contrast; a mismatch is corrected on the
            // next change to that entry.
            if (string.IsNullOrEmpty(value)) return;
            Money = GetValueFormStr<int>(ref value);
            RealMoney = GetValueFormStr<Decimal>(ref value);
            CheckValue();
            for (int i = Itme.Length - 1; i >= 0; i--)
            {
                Itme[i] = GetValueFormStr<int>(ref value);
                RealItme[i] = GetValueFormStr<Decimal>(ref value);
            }
        }
    }

    public int ChangeMoney(int ChangeValue)
    {
        Contrast(ref Money, ref RealMoney);
        // Results below zero clamp to 0: Money 5 with a change of -8 ends at 0.
        if (Money + ChangeValue >= 0)
        {
            Money += ChangeValue;
        }
        else
        {
            Money = 0;
        }
        SyncValue(ref Money, ref RealMoney);
        // Returns the new shown amount after the decimal copy has been resynced.
        return Money;
    }

    /// <summary>
    /// 修改道具数量
    /// </summary>
    /// <param name="ChangeValue"></param>
    /// <param name="ID"></param>
    /// <returns></returns>
    public int ChangeItme(int ChangeValue, int ID)
    {
        CheckValue();
        // Slots 100 and above are ignored and return 0; the default 50 from the ToolsID overloads
        // lands inside the array.
        if (ID >= Itme.Length)
        {
            return 0;
        }
        Contrast(ref Itme[ID], ref RealItme[ID]);
        if (Itme[ID] + ChangeValue >= 0)
        {
            Itme[ID] += ChangeValue;
        }
        else
        {
            Itme[ID] = 0;
        }
        SyncValue(ref Itme[ID], ref RealItme[ID]);
        return Itme[ID];
    }

    public int AddMoney(int AddMoney)  //加钱
    {
        return ChangeMoney(AddMoney);
    }

    public int DelMoney(int DelMoney) //扣钱
    {
        return ChangeMoney(0 - DelMoney);
    }

    public int AddItme(int AddCount, int ID)
    {
        switch (ID)
        {
             // Item numbers 1 to 12 map to slots 8, 9, 1, 10, 11, 0, 4, 6, 2, 3, 5, 7; other
             // numbers pass through as slot indexes.
             case 1:ID = 8;break;
             case 2:ID = 9;break;
             case 3:ID = 1;break;
             case 4:ID = 10;break;
             case 5:ID = 11;break;
             case 6:ID = 0;break;
             case 7:ID = 4;break;
             case 8:ID = 6;break;
             case 9:ID = 2;break;
             case 10:ID = 3;break;
             case 11:ID = 5;break;
             case 12:ID = 7;break;
        }
        return ChangeItme(AddCount, ID);
    }

    public int AddItme(int AddCount, ToolsID ID)              //按照类型添加
    {
        // Unmatched ToolsID values fall to slot 50, outside the twelve mapped slots.
        int CID = 50;
        switch (ID)
        {
            case ToolsID.money1: CID = 8; break;
            case ToolsID.money2: CID = 9; break;
            case ToolsID.money3: CID = 1; break;
            case ToolsID.box1: CID = 10; break;
            case ToolsID.box2: CID = 11; break;
            case ToolsID.box3: CID = 0; break;
            case ToolsID.flower: CID = 4; break;
            case ToolsID.powder: CID = 6; break;
            case ToolsID.bone: CID = 2; break;
            case ToolsID.tuding: CID = 3; break;
            case ToolsID.duzhen: CID = 5; break;
            case ToolsID.drug: CID = 7; break;
            default : CID = 50; break;
        }
        return ChangeItme(AddCount,CID);
    }

    public int DelItme(int DelCount, int ID)
    {
        switch (ID)
        {
            case 1: ID = 8; break;
            case 2: ID = 9; break;
            case 3: ID = 1; break;
            case 4: ID = 10; break;
            case 5: ID = 11; break;
            case 6: ID = 0; break;
            case 7: ID = 4; break;
            case 8: ID = 6; break;
            case 9: ID = 2; break;
            case 10: ID = 3; break;
            case 11: ID = 5; break;
            case 12: ID = 7; break;
        }

        return ChangeItme(0 - DelCount, ID);
    }
    public int DelItme(int DelCount, ToolsID ID)
    {
        int CID = 50;
        switch (ID)
        {
            case ToolsID.money1: CID = 8; break;
            case ToolsID.money2: CID = 9; break;
            case ToolsID.money3: CID = 1; break;
            case ToolsID.box1: CID = 10; break;
            case ToolsID.box2: CID = 11; break;
            case ToolsID.box3: CID = 0; break;
            case ToolsID.flower: CID = 4; break;
            case ToolsID.powder: CID = 6; break;
            case ToolsID.bone: CID = 2; break;
            case ToolsID.tuding: CID = 3; break;
            case ToolsID.duzhen: CID = 5; break;
            case ToolsID.drug: CID = 7; break;
            default: CID = 50; break;
        }
        return ChangeItme(0 - DelCount, CID);
    }

    ///
    ///<returns></returns>判断金钱是否足够
    public bool CanDelMoney(int DelMoney)
    {
        // Compares the shown Money directly, without Contrast.
        if (Money - DelMoney >= 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 判断道具是否足够
    /// </summary>
    /// <param name="DelItme"></param>
    /// <param name="ID"></param>
    /// <returns></returns>
    public bool CanDelItme(int DelItme, int ID)
    {
        // Maps numbers 1 to 12 onto storage slots as DelItme does.
        CheckValue();
        switch (ID)
        {
            case 1: ID = 8; break;
            case 2: ID = 9; break;
            case 3: ID = 1; break;
            case 4: ID = 10; break;
            case 5: ID = 11; break;
            case 6: ID = 0; break;
            case 7: ID = 4; break;
            case 8: ID = 6; break;
            case 9: ID = 2; break;
            case 10: ID = 3; break;
            case 11: ID = 5; break;
            case 12: ID = 7; break;
        }
        // Slots 100 and above report false.
        if (ID >= Itme.Length) 
        {
            return false;
        }
        if (Itme[ID] - DelItme >= 0)
        {
            return true;
        }
        return false;
    }

    //读档查询  
    public int MoneyValue
    {
        get
        {
            return Money;
        }
    }
    /// <summary>
    /// 道具数量查询
    /// </summary>
    public int[] ItmeValue
    {
        get 
        {
            CheckValue();
            return Itme;
        }
    }

    public int GetItmeValue(int ID)
    {
        // ID 0 always reports zero; IDs above 12 read their own slot, as AddItme writes it.
        if (ID == 0)
        {
            return 0;
        }
        switch (ID)
        {
            case 1: ID = 8; break;
            case 2: ID = 9; break;
            case 3: ID = 1; break;
            case 4: ID = 10; break;
            case 5: ID = 11; break;
            case 6: ID = 0; break;
            case 7: ID = 4; break;
            case 8: ID = 6; break;
            case 9: ID = 2; break;
            case 10: ID = 3; break;
            case 11: ID = 5; break;
            case 12: ID = 7; break;
            default :break;
        }
        // Item 6 maps to slot 0 and reads normally; only an incoming 0 short-circuits.
        return ItmeValue[ID];
    }

    private void CheckValue()
    {
        // Allocates both arrays together at 100 entries, matching the marshalling SizeConst, if
        // either is missing.
        if (Itme == null || RealItme == null)
        {
            Itme = new int[100];
            RealItme = new decimal[100];
            for (int i = 0; i < 100; i++)
            {
                Itme[i] = 0;
                RealItme[i] = 0;
            }
        }
    }
}
