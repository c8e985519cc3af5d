/*
 * Lets the player type a 32-character redeem code, checks its shape locally, sends it with the
 * device identifier in a GET request, and parses the reply into items to grant. Update mirrors the
 * on-screen keyboard text into labeltext. OnClickEnsure validates the code and starts the Get
 * coroutine. Get either shows an error tip or lists the rewards through TipsFormMgr.OpenGoodsForm.
 * The parsed reward names and counts stay in nameList and numList until OnClickYes passes each
 * pair to save and closes the form.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ExchangeForm : MonoBehaviour
{
    public UILabel labeltext;
    /// <summary>
    /// Set only by OnClickKeyboard, so Update does nothing until the keyboard has been opened.
    /// </summary>
    TouchScreenKeyboard keyboard;
    /// <summary>
    /// Reward names from convert1 and counts from convert2 are filled by Get and drained by
    /// OnClickYes, with matching indexes in both lists.
    /// </summary>
    ArrayList nameList;
    ArrayList numList;

    void Update()
    {
        if (keyboard != null)
        {
            // Input is capped at 32 characters, the exact length that OnClickEnsure requires.
            if (keyboard.text.Length > 32)
            {
                keyboard.text = keyboard.text.Substring(0, 32);
            }
            labeltext.text = keyboard.text;
        }
    }
    void OnClickKeyboard()
    {
        keyboard = TouchScreenKeyboard.Open(labeltext.text);
    }
    void OnClickCanCel()
    {
        Global.ExchangeMgr.CloseForm();
        Global.audioMgr.PlayAudio("btn", true, false);
    }

    void OnClickEnsure()
    {
        // Checks run in order: network reachable, length exactly 32, then the per-position pattern
        // in CheckInputString. The first failure shows a tip and stops.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Global.TipsFormMgr.OpenForm(gameObject, CConstString.ExchangeTips1, false, CConstString.Shop_Ensure, "yes", "取消", "OnClickNo");
            return;
        }

        if (labeltext.text.Length != 32)
        {
            Global.TipsFormMgr.OpenForm(gameObject, CConstString.ExchangeTips2, false, CConstString.Shop_Ensure, "yes", "取消", "OnClickNo");
            return;
        }

        if (CheckInputString(labeltext.text) == true)
        {
            StartCoroutine(Get(labeltext.text));
        }
        else
        {
            Global.TipsFormMgr.OpenForm(gameObject, CConstString.ExchangeTips2, false, CConstString.Shop_Ensure, "yes", "取消", "OnClickNo");
        }
    }

    IEnumerator Get(string code)
    {
        string id = SystemInfo.deviceUniqueIdentifier;
        string connect_str1 = "?DeviceID=";
        string connect_str2 = "&Code=";
        string url = "http://codes.example/CodeExchange.aspx";
        // The query carries the device identifier and the code without encoding; CheckInputString
        // limits the code to letters and digits.
        string str = url+connect_str1+id+connect_str2+code;
        WWW www = new WWW(str);
        yield return www;
        // Replies are sorted by length. A transport error or "0" shows ExchangeTips3, "-2" shows
        // ExchangeTips6, "-1" shows ExchangeTips5, and any other reply of length 0 to 2 shows
        // ExchangeTips4.
        if (www.error != null)
        {
            Global.TipsFormMgr.OpenForm(gameObject, CConstString.ExchangeTips3, false, CConstString.Shop_Ensure, "yes", "取消", "OnClickNo");
        }
        else if (www.text.Length == 0)
        {
            Global.TipsFormMgr.OpenForm(gameObject, CConstString.ExchangeTips4, false, CConstString.Shop_Ensure, "yes", "取消", "OnClickNo");
        }
        else if (www.text.Length == 1)
        {
            if (www.text == "0")
            {
                Global.TipsFormMgr.OpenForm(gameObject, CConstString.ExchangeTips3, false, CConstString.Shop_Ensure, "yes", "取消", "OnClickNo");
            }
            else
            {
                Global.TipsFormMgr.OpenForm(gameObject, CConstString.ExchangeTips4, false, CConstString.Shop_Ensure, "yes", "取消", "OnClickNo");
            }
        }
        else if (www.text.Length == 2)
        {
            if (www.text == "-2")
            {
                Global.TipsFormMgr.OpenForm(gameObject, CConstString.ExchangeTips6, false, CConstString.Shop_Ensure, "yes", "取消", "OnClickNo");
            }
            else if (www.text == "-1")
            {
                Global.TipsFormMgr.OpenForm(gameObject, CConstString.ExchangeTips5, false, CConstString.Shop_Ensure, "yes", "取消", "OnClickNo");
            }
            else
            {
                Global.TipsFormMgr.OpenForm(gameObject, CConstString.ExchangeTips4, false, CConstString.Shop_Ensure, "yes", "取消", "OnClickNo");
            }
        }
        else
        {
            // A reward reply is a leading "1", one digit count n from 1 to 4, then n five-digit
            // entries, each a two-digit id and a three-digit amount, so its length must be 2 + 5n.
            // For example, "1102005" has n = 1 and length 7; id "02" becomes "goods1" and amount
            // "005" becomes "5".
            string flag = www.text.Substring(0, 1);
            if(flag=="1")
            {
                //检验剩余字符数量合法性
                string numst= www.text.Substring(1, 1);
                // numsss holds the character itself, so the range test compares against the
                // characters '1' to '4', not against numbers.
                char numsss=char.Parse(numst);
                if(numsss>='1' && numsss<='4')
                {
                    int num=int.Parse(numst);int strlen=2+(num)*5;
                    if(www.text.Length== strlen)
                    {
                        // Every character must be a digit, so entries cannot hold signs or
                        // letters.
                        if (CheckSeverStringIsCorrect(www.text)==true)
                        {
                            ArrayList namelist = new ArrayList();
                            ArrayList numlist = new ArrayList();
                            for(int i = 0; i < num; i++)
                            {
                                // Entry i starts at offset 2 + 5i: two id characters, then three
                                // amount characters.
                                string name = www.text.Substring(2 + i * 5, 2);
                                string num1 = www.text.Substring(4 + i * 5, 3);
                                namelist.Add(name);
                                numlist.Add(num1);
                            }

                            string[] strs = new string[num];
                            string[] strnum = new string[num];
                            nameList = new ArrayList();
                            numList = new ArrayList();

                            for (int i = 0; i < namelist.Count; i++)
                            {
                                strs[i] = convert1((string)(namelist[i]));
                                // Display strings get an "x" prefix, as in "x5", while numList
                                // keeps the bare amount for save.
                                strnum[i] = "x"+convert2((string)(numlist[i]));
                                nameList.Add(convert1((string)(namelist[i])));
                                numList.Add(convert2((string)(numlist[i])));
                            }
                            Global.TipsFormMgr.OpenGoodsForm(gameObject, strs, strnum, "OnClickYes");
                        }
                        else
                        {
                            Global.TipsFormMgr.OpenForm(gameObject, CConstString.ExchangeTips4, false, CConstString.Shop_Ensure, "yes", "取消", "OnClickNo");
                        }

                    }
                    else
                    {
                        Global.TipsFormMgr.OpenForm(gameObject, CConstString.ExchangeTips4, false, CConstString.Shop_Ensure, "yes", "取消", "OnClickNo");
                    }

                }
                else
                {
                    Global.TipsFormMgr.OpenForm(gameObject, CConstString.ExchangeTips4, false, CConstString.Shop_Ensure, "yes", "取消", "OnClickNo");
                }


            }
            else
            {
                Global.TipsFormMgr.OpenForm(gameObject, CConstString.ExchangeTips4, false, CConstString.Shop_Ensure, "yes", "取消", "OnClickNo");
            }
        }
        yield break;
    }

    /// <summary>
    /// Returns false at the first character outside '0'–'9'; an empty string passes.
    /// </summary>
    bool CheckSeverStringIsCorrect(string getstr)
    {
        for (int i = 0; i < getstr.Length; i++)
        {
            char strC = getstr[i];
            if(strC>'9' ||strC<'0')
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Position rules for the code: index 0 is A–Z, indexes 1–6 are A–Z or 0–9, indexes 7–15 are
    /// 0–9, and index 16 onward is a–z or 0–9. Lowercase is rejected before index 16 and uppercase
    /// after it.
    /// </summary>
    bool CheckInputString(string str)
    {
        for (int i = 0; i < str.Length; i++)
        {
            char strC = str[i];
            if (i == 0)
            {
                if (strC <= 'Z' && strC >= 'A')
                {
                }
                else
                {
                    return false;
                }
            }
            else if (i >= 1 && i <= 6)
            {
                if ((strC <= 'Z' && strC >= 'A') || (strC <= '9' && strC >= '0'))
                {
                }
                else
                {
                    return false;
                }
            }
            else if (i >= 7 && i <= 15)
            {
                if ((strC <= '9' && strC >= '0'))
                {
                }
                else
                {
                    return false;
                }
            }
            else
            {
                if ((strC <= 'z' && strC >= 'a') || (strC <= '9' && strC >= '0'))
                { }
                else
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Maps the two-digit id from the reply to the reward name used by OpenGoodsForm and by save.
    /// Ids outside "00"–"12" give string.Empty, which save does not match.
    /// </summary>
    string convert1(string s)
    {
        switch (s)
        {
            case "00":
                return "goods4";
            case "01":
                return "goods6";
            case "02":
                return "goods1";
            case "03":
                return "goods2";
            case "04":
                return "goods5";
            case "05":
                return "goods8";
            case "06":
                return "goods7";
            case "07":
                return "goods3";
            case "08":
                return "gold2";
            case "09":
                return "box1";
            case "10":
                return "box3";
            case "11":
                return "money1";
            case "12":
                return "money3";
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Strips leading zeros: "005" gives "5" and "120" stays "120". An all-zero "000" falls through
    /// to its last character, "0".
    /// </summary>
    string convert2(string str)
    {
        for (int i = 0; i < str.Length; i++)
        {
            char strC = str[i];
            if (strC != '0')
            {
                return str.Substring(i, str.Length - i);
            }
        }
        return str.Substring(str.Length - 1, 1);
    }

    /// <summary>
    /// Turns a reward name back into a grant. "gold2" adds money, and every other listed name adds
    /// that many of a ToolsID item; unknown names grant nothing. int.Parse relies on num being
    /// digits, which Get has already checked.
    /// </summary>
    void save(string name, string num)
    {
        switch (name)
        {
            case "goods4":
                Global.DataMgr.IM.AddItme((int.Parse(num)), ToolsID.box2);
                break;
            case "goods6":
                Global.DataMgr.IM.AddItme((int.Parse(num)), ToolsID.money2);
                break;
            case "goods1":
                Global.DataMgr.IM.AddItme((int.Parse(num)), ToolsID.prop1);
                break;
            case "goods2":
                Global.DataMgr.IM.AddItme((int.Parse(num)), ToolsID.prop2);
                break;
            case "goods5":
                Global.DataMgr.IM.AddItme((int.Parse(num)), ToolsID.prop5);
                break;
            case "goods8":
                Global.DataMgr.IM.AddItme((int.Parse(num)), ToolsID.prop4);
                break;
            case "goods7":
                Global.DataMgr.IM.AddItme((int.Parse(num)), ToolsID.prop3);
                break;
            case "goods3":
                Global.DataMgr.IM.AddItme((int.Parse(num)), ToolsID.prop6);
                break;
            case "gold2":
                Global.DataMgr.IM.AddMoney((int.Parse(num)));
                break;
            case "box1":
                Global.DataMgr.IM.AddItme((int.Parse(num)), ToolsID.box1);
                break;
            case "box3":
                Global.DataMgr.IM.AddItme((int.Parse(num)), ToolsID.box3);
                break;
            case "money1":
                Global.DataMgr.IM.AddItme((int.Parse(num)), ToolsID.money1);
                break;
            case "money3":
                Global.DataMgr.IM.AddItme((int.Parse(num)), ToolsID.money3);
                break;
        }
    }

    void OnClickYes()
    {
        // Grants each stored pair, then clears both lists so a second confirm grants nothing.
        for (int i = 0; i < nameList.Count; i++)
        {
            save((string)nameList[i], (string)numList[i]);
        }
        nameList.Clear();
        numList.Clear();
        Global.ExchangeMgr.CloseForm();
    }

    void yes()
    {
    }
}
