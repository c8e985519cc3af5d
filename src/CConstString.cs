/*
 * Supplies the game's on-screen text as one class of string constants and static fields, with no
 * methods or instance state; callers read them directly as CConstString.Name. The groups cover
 * dialog buttons, bracketed color tags, score and result formats, per-level titles and goals,
 * enemy and item names and descriptions, shop, sign-in and code-exchange messages, tutorial lines,
 * door prompts, sharing text and reward notices. Strings holding {0}, {1} or {2} are composite
 * formats for string.Format, while several others are sentence halves with a number placed between
 * them. Members declared const are fixed into the code that uses them and can serve as switch
 * labels; static readonly ones are read from the field at run time.
 */
using UnityEngine;

//核心strings
public class CConstString
{
	//游戏名称
	public const string AppName = "盜寶記";	

	/// <summary>
	/// Yes and No hold the same text as Shop_Ensure and Shop_Cancel below, but as separate
	/// literals, so changing one pair leaves the other as it was.
	/// </summary>
	public const string Yes = "確定";
	public const string No = "取消";

	//颜色
	public readonly static string Color_White = "[ffffff]";
	/// <summary>
	/// Each color is a six-digit hex RGB value in square brackets that opens a colored span, and
	/// Color_End closes it; for example Color_Red + "text" + Color_End marks "text" as ff0000.
	/// </summary>
	public readonly static string Color_Green = "[0df302]";
	public readonly static string Color_Blue = "[49ceff]";	
	public readonly static string Color_Purple = "[cd03ff]";
	public readonly static string Color_Orange = "[f39b02]";
	public readonly static string Color_HighYellow = "[ffff00]";
	public readonly static string Color_Yellow = "[fcee21]";	
	public readonly static string Color_Red = "[ff0000]";
	public readonly static string Color_Brown = "[c00000]";
	public readonly static string Color_Gray = "[939393]";
	public readonly static string Color_Pink = "[e1b69d]";
	/// <summary>
	/// The Str_ formats below and Guide_dialog07 and Guide_dialog08 write "[-]" as their own
	/// literal rather than using this field, so editing Color_End does not reach them.
	/// </summary>
	public readonly static string Color_End = "[-]";

	//显示的string
	public readonly static string Str_GoldNum = "[ffffff]{0}[-]";		//金币
	/// <summary>
	/// Str_GoldNum and Str_DistanceNum have identical text; both, like Str_Percent and
	/// Str_ScoreWrite, wrap the {0} argument in the same white tag as Color_White.
	/// string.Format(Str_Percent, 75) yields "[ffffff]75%[-]"; a literal brace in these formats
	/// would have to be doubled.
	/// </summary>
	public readonly static string Str_DistanceNum = "[ffffff]{0}[-]";	//距离
	public readonly static string Str_Percent = "[ffffff]{0}%[-]";				//百分数
	/// <summary>
	/// Str_ScoreYellow uses the same ffff00 as Color_HighYellow, not Color_Yellow's fcee21, and
	/// Str_ScoreBlack's 000000 has no matching Color_ field.
	/// </summary>
	public readonly static string Str_ScoreYellow = "[ffff00]{0}[-]";			//获星
	public readonly static string Str_ScoreBlack = "[000000]{0}[-]";			//获星
	public readonly static string Str_ScoreWrite = "[ffffff]{0}[-]";			//获星

	//金币信息
	public const string GoldMoney = "金幣";

	//关卡信息
	public readonly static string[] Str_LevelInfo = {
		"找到姐姐丟失的戒指",
		"找到姐姐丟失的戒指",
		"拿回姐夫家被搶走的祖傳菜譜",
		"取回被掉包的糖果給小胖妹",
		"找到加料咖啡的解藥，治好可憐的上班族先生",
		"把黑社會從小孩子們那裡騙走的學費拿回來吧",
		"把公車上的奇怪裝置拿回來研究下",
		"揭開幼稚園園長手中帳本的秘密",
		"火車站的檢票口也出現了奇怪裝置，快去查查看吧",
		"黑心快遞監守自盜，快幫丟丟討回他的隨身碟",
		"偷衣賊把卓依依的祖傳旗袍賣給了服裝廠，趁著沒被改造前趕緊取回來吧",
		"把老闆娘的積蓄從小三兒手裡奪回吧",
		"調查神秘獨臂人背後的組織，收集證據",
		"根據獨臂人給的線索，去遊樂場尋找被藏起的錄影帶吧",
		"快去火車站阻止地下組織轉移黑錢和犯罪資料",
		"前往幕後黑手的老巢，尋找更有力的資料",
		"根據資料顯示，地下組織與某糖果屋有聯繫，去找找看",
		"第二份資料內容與農貿市場有關，去調查下吧，希望還沒造成太大影響",
		"中餐館裡的開胃藥劑也是他們提供的，快把這些藥劑帶回銷毀",
		"地下組織送去美容中心的“聖品”都是壹些強酸溶液，這下麻煩了",
		"製藥廠負責人就是幕後黑手，他手裡的錄影帶也許記錄著研製的關鍵",
		"公車公司的中控室被駭客入侵了，去中控室查看壹下吧",
		"吳天才的論文被校長兒子夥同其他人盜走了，趁沒發表前壹定要拿回來",
		"遊樂場的吃角子老虎附近有奇怪的儀器干擾思維，去找到發射裝置吧",
		"水果店店員反映：店內攤位上的光線另有蹊蹺",
		"<放縱壹次>酒吧的刷卡機被動了手腳，每次都會多扣錢，查找下錢的去處",
		"列車上有部分乘客的資訊重複了！但檢票機顯示正常，看看有什麼干擾儀器藏在車上",
		"IQ博士被盜走的記憶體裡有許多資料，也許就是這些案件的根源，去晶片廠調查下吧",
		"李瓊瓊的家傳寶玉在贖當後總覺得被掉包了，去當鋪看看是不是有什麼造假機器",
		"有壹夥壞人想通過陌陌倉庫內的時空穿越機逃走，壹定要阻止事情惡化",
		"抓住這些罪惡的源頭吧",
	};
	/// <summary>
	/// Str_LevelInfo and this array each hold 31 entries, indexes 0 through 30, and each title
	/// starts with its own index, so one index picks a matching goal and title. Entries 0 and 1
	/// repeat the same title and the same goal text. An index outside 0 to 30 throws
	/// IndexOutOfRangeException; readonly stops the fields being reassigned, but their elements can
	/// still be overwritten at run time.
	/// </summary>
	public readonly static string[] Str_LevelTitle = {
		"0.家裡",
		"1.家裡",
		"2.餐館",
		"3.甜心大廈",
		"4.咖啡廳",
		"5.地下室",
		"6.625路公車",
		"7.幼兒園",
		"8.村火車站",
		"9.快遞倉庫",
		"10.服裝廠",
		"11.情人小區",
		"12.咖啡廳",
		"13.遊樂場",
		"14.城火車站",
		"15.生化實驗室",
		"16.甜心大廈",
		"17.農貿市場",
		"18.中餐廳",
		"19.美容中心",
		"20.制藥廠",
		"21.火車站",
		"22.德馨教學樓",
		"23.遊樂場",
		"24.水果店",
		"25.酒吧",
		"26.列車車廂",
		"27.晶片制造廠",
		"28.八號當鋪",
		"29.陌陌倉庫",
		"30.富人宅邸",
	};
	//npc信息
	public readonly static string Str_NpcInfo = "速度:{0}\n視野範圍:{1}\n能力:{2}\n";

	//制作人
	public readonly static string Help_ProductionInfo = "製作人\n\n林小一\n\n\n程序\n\n趙小二\n周 三\n\n\n企劃\n\n何小四\n\n\n美術\n\n羅 五\n高 六\n\n\n支援\n\n馬小七\n胡小八\n梁小九\n謝小十\n韓甲甲\n唐乙乙\n馮丙丙\n董 丁\n蕭戊戊\n程己己\n袁庚庚\n鄧辛辛\n傅 壬\n潘 癸\n\n\n";

	//NPC信息
	public readonly static string NPCInfo_Man = "速度:壹般\n視野範圍:近\n能力:沒什麽特別的\n";
	/// <summary>
	/// These prefilled descriptions follow the same three-line speed, view range and ability layout
	/// as Str_NpcInfo, each line ending in "\n", so they can stand in for that format without
	/// arguments.
	/// </summary>
	public readonly static string NPCInfo_Scout = "速度:壹般\n視野範圍:遠但是窄\n能力: 就是看得遠\n";
	public readonly static string NPCInfo_Woman = "速度:慢\n視野範圍:寬遠\n能力: 被她發現可是會窮追不捨的\n";
	public readonly static string NPCInfo_Dog = "速度:慢\n視野範圍:近但是寬\n能力: 會驚動其他敵人，令警戒增強，只有骨頭能夠拯救你\n";
	public readonly static string NPCInfo_Robot = "速度:快\n視野範圍:壹般\n能力: 鋼筋鐵骨，可以令很多道具無效\n";
	public readonly static string NPCInfo_Vidicon = "速度:慢\n視野範圍:遠但是窄\n能力: 會引來單個NPC巡邏壹段時間哦\n";

	/// <summary>
	/// The six NPCName_ values repeat the text of Guide_Nor, Guide_Zhenchabing, Guide_Nvren,
	/// Guide_Gou, Guide_Jiqiren and Guide_Shexiangtou as separate literals, so a rename has to be
	/// made in both places.
	/// </summary>
	public readonly static string NPCName_Man = "普通敵人";
	public readonly static string NPCName_Scout = "偵察兵";
	public readonly static string NPCName_Woman = "女人";
	public readonly static string NPCName_Dog = "狗";
	public readonly static string NPCName_Robot = "機器人";
	public readonly static string NPCName_Vidicon = "攝像機";

	//系统道具描述
	public const string ItemInfo_Type1 = "类型：投擲型道具\n";
	/// <summary>
	/// The three type lines end with "\n", so a description such as ItemInfo_Tv can be appended
	/// directly after one to form a two-line text.
	/// </summary>
	public const string ItemInfo_Type2 = "类型：即時型道具\n";
	public const string ItemInfo_Type3 = "类型：觸發型道具\n";
	/// <summary>
	/// ItemInfo_Tv and ItemInfo_Key are const while the remaining item descriptions are static
	/// readonly, and neither has an ItemName_ counterpart in this class.
	/// </summary>
	public const string ItemInfo_Tv = "聲東擊西，全靠它了。";
	public const string ItemInfo_Key = "一把鑰匙開一把鎖。";
	/// <summary>
	/// Each ItemInfo_ description pairs by suffix with the ItemName_ of the same suffix, for
	/// example ItemInfo_Box3 with ItemName_Box3.
	/// </summary>
	public readonly static string ItemInfo_Money = "看起來就不怎麽值錢的樣子~";
	public readonly static string ItemInfo_Money2 = "一沓钞票，夠敵人開心一陣子的了";
	public readonly static string ItemInfo_Money3 = "天上掉金條,幸福的快暈過去了";
	public readonly static string ItemInfo_Box = "破破爛爛的樣子似乎隨時會壞掉";
	public readonly static string ItemInfo_Box2 = "有點擠的小紙箱,小心不要撐破了";
	public readonly static string ItemInfo_Box3 = "堅固耐用質量佳;別去撞敵人就好";
	public readonly static string ItemInfo_MakeUp = "穩住不動,誰也不會發現你。";
	public readonly static string ItemInfo_Snail = "踩到會很痛";
	public readonly static string ItemInfo_Bone = "狗狗最愛,狗咬狗最精彩";
	public readonly static string ItemInfo_Medicine = "無敵啦！";
	public readonly static string ItemInfo_Flower = "引來蜜蜂,敵人會瘋掉的！";
	public readonly static string ItemInfo_Needle = "只要射中,他就是你的人了。";

	//系统道具名称
	public readonly static string ItemName_Money = "硬幣";
	/// <summary>
	/// Several of these names and their descriptions are repeated inside the Shop_ info texts, so
	/// wording changes here do not carry over to the shop.
	/// </summary>
	public readonly static string ItemName_Money2 = "錢";
	public readonly static string ItemName_Money3 = "金條";
	public readonly static string ItemName_Box = "破箱子";
	public readonly static string ItemName_Box2 = "小紙箱";
	public readonly static string ItemName_Box3 = "大木箱";
	public readonly static string ItemName_MakeUp = "偽裝";
	public readonly static string ItemName_Snail = "圖釘";
	public readonly static string ItemName_Bone = "骨頭";
	public readonly static string ItemName_Medicine = "隱身藥水";
	public readonly static string ItemName_Flower = "花";
	public readonly static string ItemName_Needle = "毒針";
	//未解锁
	public readonly static string Help_NoUnlock = "未解鎖";
	public readonly static string Show_LevelName = "第{0}關";

	//商店相关string
	public readonly static string Shop_MoneyInfo = "名称: 金條\n天上掉金條,幸福的快暈過去了";
	public readonly static string Shop_BoxInfo = "名称:大木箱\n堅固耐用質量佳;別去撞敵人就好";
	public readonly static string Shop_MakeupInfo = "名称:偽裝\n穩住不動,誰也不會發現你";
	public readonly static string Shop_SnailInfo = "名称:圖釘\n踩到會很痛";
	public readonly static string Shop_BoneInfo = "名称:骨頭\n狗狗最愛,狗咬狗最精彩";
	public readonly static string Shop_MedicineInfo = "名称:隱身藥水\n無敵啦";
	public readonly static string Shop_FlowerInfo = "名称:花\n引來蜜蜂,敵人會瘋掉的";
	public readonly static string Shop_NeedleInfo = "名称:毒針\n只要射中,他就是你的人了";
	/// <summary>
	/// Unlike the item entries above, the heart and speed texts carry no name line.
	/// </summary>
	public readonly static string Shop_HeartInfo = "體力在手;闖關無憂";
	public readonly static string Shop_SpeedLv2Info = "快快快;衝衝衝";
	public readonly static string Shop_SpeedLv3Info = "最高時速,誰也抓不到我";

	//您当前还没有此道具，想要获得更多，去商城看看吧！
	public readonly static string Shop_Goto = "您當前還沒有此道具，想要獲得更多，去商城看看吧！";
	/// <summary>
	/// Shop_goShop has the same text as Guide_dialog05, and Guide_dialog04 is a shorter wording of
	/// Shop_Goto.
	/// </summary>
	public readonly static string Shop_goShop = "去商城";

	//您已经缺少体力值
	public readonly static string Shop_BuyPower = "您已經沒有體力，是否去商城購買？";

	/// <summary>
	/// Six coin-pack descriptions numbered 1 to 6; no price or amount appears in the text.
	/// </summary>
	public readonly static string Shop_RMBInfo1 = "壹小堆金幣，夠花幾次";
	public readonly static string Shop_RMBInfo2 = "好金幣用在道具上";
	public readonly static string Shop_RMBInfo3 = "壹袋子金幣，夠花壹陣子的";
	public readonly static string Shop_RMBInfo4 = "想要就買，絕對超值";
	public readonly static string Shop_RMBInfo5 = "大把的金幣，大把的道具";
	public readonly static string Shop_RMBInfo6 = "壹旦擁有，道具無憂";

	/// <summary>
	/// Four gift-bag titles numbered 1 to 4, plain text with no placeholder.
	/// </summary>
	public readonly static string Shop_GiftInfo1 = "首充福袋";
	public readonly static string Shop_GiftInfo2 = "快手福袋";
	public readonly static string Shop_GiftInfo3 = "快眼福袋";
	public readonly static string Shop_GiftInfo4 = "通關福袋";

	public readonly static string Shop_WallInfo = "下載應用就有豐厚金幣獎勵";
	public readonly static string Shop_ADInfo = "每天一次;免費領取;超級實惠";

	/// <summary>
	/// These three tips are const while the Shop_Tip values below are static readonly; the similar
	/// names differ only by the trailing s.
	/// </summary>
	public const string Shop_Tips1 = "請點選商品圖片後重試！";
	public const string Shop_Tips2 = "該商品已下架！";
	public const string Shop_Tips3 = "請選中要購買商品";

	public readonly static string Shop_Tip1 = "金幣不足,去兌換金幣吧！";
	/// <summary>
	/// Shop_Tip2 and Shop_Tip3 carry no {0}, so a cost has to be concatenated between them, e.g.
	/// Shop_Tip2 + 300 + Shop_Tip3 gives "購買需花費300金幣,是否確定？".
	/// </summary>
	public readonly static string Shop_Tip2 = "購買需花費";
	public readonly static string Shop_Tip3 = "金幣,是否確定？";
	public readonly static string Shop_Tip4 = "網路不穩定，請稍後重試！";

	/// <summary>
	/// Shop_Ensure and Shop_Cancel repeat Yes and No, and Shop_NoUnlock repeats Help_NoUnlock, each
	/// as its own literal; Shop_Yes and Shop_No are different words.
	/// </summary>
	public readonly static string Shop_Yes = "是";
	public readonly static string Shop_No = "否";
	public readonly static string Shop_Ensure = "確定";
	public readonly static string Shop_Cancel = "取消";
	public readonly static string Shop_NoUnlock = "未解鎖";

	//胜利信息
	public readonly static string Str_winInfoTreasure = "順利發現{0}个隐藏寶物\n通關成績:{1}\n最佳成績:{2}\n";
	public readonly static string Str_winInfoEnemy = "被敵人發現{0}次\n通關成績:{1}\n最佳成绩:{2}\n";
	public readonly static string Str_winInfoTime = "于{0}秒內通關\n通關成績:{1}\n最佳成绩:{2}\n";

	// 兑换码提示信息
	public readonly static string ExchangeTips1 = "網路不穩定;請稍後重試";
	public readonly static string ExchangeTips2 = "驗證碼輸入有誤,請重新輸入";
	public readonly static string ExchangeTips3 = "此驗證碼無效";
	public readonly static string ExchangeTips4 = "伺服器驗證有誤,請聯系客服";
	public readonly static string ExchangeTips5 = "已經兌換過這個福袋了,下次再來吧";
	public readonly static string ExchangeTips6 = "此驗證碼已被使用,換個試試吧";

	//簽到信息
	public readonly static string SignTips1 = "未連接網路;請連線後重試";
	/// <summary>
	/// {0} takes the reward coin amount, so 50 gives a message ending in "獲得獎勵50金幣".
	/// </summary>
	public readonly static string SignTips2 = "簽到成功;獲得獎勵{0}金幣";
	public readonly static string SignTips3 = "伺服器驗證有誤,請聯系客服";

	//引导界面字符
	public const string Guide_Datouzhen = "圖釘";
	public const string Guide_Duzhen = "毒针";
	public const string Guide_Xianhua = "花";
	public const string Guide_Huazhuangxiang = "偽裝";
	public const string Guide_Yaoshui = "隱身藥水";
	public const string Guide_Gou = "狗";
	public const string Guide_Gougutou = "骨頭";
	public const string Guide_Shexiangtou = "攝像機";
	public const string Guide_Yaoshi = "鑰匙";
	public const string Guide_Dianshi = "電視機";
	public const string Guide_Nvren = "女人";
	public const string Guide_Zhenchabing = "偵察兵";
	public const string Guide_Jiqiren = "機器人";
	public const string Guide_Xingzi = "大木箱";
	public const string Guide_Zhiqian = "金條";
	public const string Guide_Nor = "普通敵人";

	/// <summary>
	/// The tutorial lines are numbered 01 to 52 and are const; several are fragments rather than
	/// full sentences.
	/// </summary>
	public const string Guide_dialog01 = "箭头指向的道具，就是目前我们已经研究成功的！"; 
	public const string Guide_dialog02 = "这里的数字代表你现在拥有此道具的数量！";
	public const string Guide_dialog03 = "一个都没有的话可无法应对以后的危机，试着点击一下道具。";
	public const string Guide_dialog04 = "您當前還沒有此道具，去商城看看吧！";
	public const string Guide_dialog05 = "去商城";
	public const string Guide_dialog06 = "来试着把道具放入工具箱吧。";
	/// <summary>
	/// Guide_dialog07 and Guide_dialog08 embed their own fded3a tag, a color that none of the
	/// Color_ fields define.
	/// </summary>
	public const string Guide_dialog07 = "注意首个格子是送你的道具，自己的道具[fded3a]只能放在后面哦[-]。";
	public const string Guide_dialog08 = "想取消的时候，直接[fded3a]点击工具箱内图标[-]就可以了。";
	public const string Guide_dialog09 = "點擊GO就可以開始遊戲了。";
	public const string Guide_dialog10 = "为了安全,每关都赠道具哦。";
	public const string Guide_dialog11 = "钞票人人爱~点击拿出来吧。";
	/// <summary>
	/// Guide_dialog12 through 15 are pieces: a value goes after the 12 and 14 labels, and 15
	/// supplies the seconds unit and line break, e.g. Guide_dialog14 + 10 + Guide_dialog15 gives
	/// "有效时间：10秒\n".
	/// </summary>
	public const string Guide_dialog12 = "功能：";
	public const string Guide_dialog13 = "手指点击使用。";
	public const string Guide_dialog14 = "有效时间：";
	public const string Guide_dialog15 = "秒\n";
	public const string Guide_dialog16 = "现在！沿着我指的方向把道具扔出去吧！";
	public const string Guide_dialog17 = "用两只手试试缩放吧!";
	public const string Guide_dialog18 = "性别：男\n能力：恩...没啥特别。快跑吧你还有机会 ";
	public const string Guide_dialog19 = "現在,按住虛擬搖桿 ,前進";
	public const string Guide_dialog20 = "唔, 大俠,先學最基本的吧";
	public const string Guide_dialog21 = "我就大发慈悲来帮帮你好了!";
	public const string Guide_dialog22 = "好好跟着我练习下吧!";
	public const string Guide_dialog23 = "首先,縮放螢幕看看情況。";
	public const string Guide_dialog24 = "隱藏寶物~好東西當然要拿走~";
	public const string Guide_dialog25 = "拿了隱藏寶物;還有最終目標哦;找找看!";
	public const string Guide_dialog26 = "這就是最終目標了,打開它!";
	public const string Guide_dialog27 = "小心的移出來;別碰到邊緣;注意時間";
	public const string Guide_dialog28 = "点WOW!成功了!赶快收好~";
	public const string Guide_dialog29 = "完成任務;緊酸…."; 
	/// <summary>
	/// The count 3 is part of the literal, not a placeholder.
	/// </summary>
	public const string Guide_dialog30 = "场景内还有3个宝物没拿到哦!";
	public const string Guide_dialog31 = "沒錯,那彩色物品就是我們挑戰的目標.不過…";
	public const string Guide_dialog32 = "在那,等等!有人擋路了!";
	/// <summary>
	/// Uses the same line-by-line layout as the NPCInfo_ texts, with extra gender and method lines.
	/// </summary>
	public const string Guide_dialog33 = "性別：男\n速度：壹般\n視野範圍：近\n能力：无\n方法：跑，或者使用道具來躲開他";
	public const string Guide_dialog34 = "讓我們幹掉…..呃, 引開他!"; 
	public const string Guide_dialog35 = "打开工具箱,看看有什么";
	public const string Guide_dialog36 = "不行,太远了,敌人看不到!";
	public const string Guide_dialog37 = "再尝试一次好了!";
	public const string Guide_dialog38 = "干的漂亮!趁现在,快跑!";
	public const string Guide_dialog39 = "再试试,这次扔到视线里吧!";
	public const string Guide_dialog40 = "再点击一次!";
	public const string Guide_dialog41 = "别浪费!点击小手可以捡回。";
	public const string Guide_dialog42 = "一分钱没有怎么行，这些钱拿去，快去买个道具吧!";
	public const string Guide_dialog43 = "切换到新工具看看吧";
	public const string Guide_dialog44 = "购买一个吧。";
	public const string Guide_dialog45 = "手指点击成交按钮。";
	public const string Guide_dialog46 = "现在道具到手了咱们回去吧!以后在闯关前先准备好道具!";
	public const string Guide_dialog47 = "看看它是干什么的吧！";
	public const string Guide_dialog48 = "點擊任何位置都可以返回。";
	public const string Guide_dialog49 = "點擊選擇每關贈給你的道具吧！";
	public const string Guide_dialog50 = "這個位置就是你使用道具的地方！";
	public const string Guide_dialog51 = "點擊你的道具扔下吧！";
	public const string Guide_dialog52 = "試試加速按鈕，快點去尋找寶物吧！";

	public const string Door_tips1 = "需要鑰匙哦！";
	public const string Door_tips2 = "打不開,換把鑰匙再試試";
	public const string Door_tips3 = "你被騙了,假門！";
	public const string Door_tips4 = "您確定要返回？";

	//分享
	public const string ShareContent = "加入《盜寶記》的神奇世界，讓我們穿過驚險的路線，繞過敏捷的敵人，一起成爲真正的潛行者吧！";
	/// <summary>
	/// ShareScoreBefore and ShareScoreAfter have no placeholder; a level number goes between them,
	/// so 12 gives text beginning "我已經順利闖過第12關啦".
	/// </summary>
	public const string ShareScoreBefore = "我已經順利闖過第";
	public const string ShareScoreAfter = "關啦;超炫酷的《盜寶記》闖關大賽;你敢來挑戰嗎？";

	//广告赠送金币
	public const string advertisementMoney = "恭喜你通過免費途徑獲得了";

	//小弹窗提示
	public const string Tips_FullPower = "您的體力已經超過上限！";
	public const string Tips_BuyPower = "您購買的體力值已超上限！";
	public const string Tips_MaxSpeed = "加速等級已經達到最高！";
	//集齐**颗星
	public const string Tips_CollectionStar = "集齊";
	public const string Tips_CollectionStar2 = "顆星星，立即開啓關卡！\n星星：";
	/// <summary>
	/// The 500 is part of the literal text; the shop's first-open gift (ShopForm.DefaultMoney) grants that amount.
	/// </summary>
	public const string Tips_Get500Money = "恭喜您獲得500金幣";
	/// <summary>
	/// The text ends with "\n ", a line break and a space, which stay in any concatenation.
	/// </summary>
	public const string Tips_BuyFailed = "購買狀態異常，請重新購買！\n ";
	//活动奖励
	public const string ActivityContent1 = "恭喜您！通過第5關，您將獲得以下獎勵，還請再接再厲，加油哦！";
	public const string ActivityContent2 = "恭喜您！通過第15關，您將獲得以下獎勵，還請再接再厲，加油哦！";
	public const string ActivityContent3 = "恭喜您！通過第25關，您將獲得以下獎勵，還請再接再厲，加油哦！";
	public const string ActivityContent4 = "恭喜您！集齊了20顆星星，您將獲得以下獎勵，還請再接再厲，加油哦！";
	public const string ActivityContent5 = "恭喜您！集齊了45顆星星，您將獲得以下獎勵，還請再接再厲，加油哦！";
	public const string ActivityContent6 = "恭喜您！集齊了75顆星星，您將獲得以下獎勵，還請再接再厲，加油哦！";
}
