/*
 * Builds the fixed list of eight purchasable items for one payment channel, and defines the
 * records for an item and for a pending purchase. InitProductList fills the items one after
 * another in a fixed order. Each block picks a channel-specific ID from a switch, fills shared CNY
 * defaults, then replaces price, currency, description and coin amount when the channel is
 * Googleplay. StoreManager calls it once, after the channel is known, and later finds products by
 * the IDs set here.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 用于构造我需要购买的商品
/// </summary>
public class AndroidProductInfo
{
	/// <summary>
	/// 根据渠道初始化商品列表
	/// </summary>
	/// <param name="ProductList"></param>
	/// <param name="sim"></param>
	public static void InitProductList(ref List<Product> ProductList,EImsi sim )
	{
		// The list is passed by ref so that a null argument can be replaced with a new list the
		// caller then sees. An existing list is appended to, not cleared, so calling twice with
		// the same list gives sixteen entries.
		if (ProductList == null)
		{
			ProductList = new List<Product>(8);
		}
		// Each entry gets a fresh Product. Reusing one instance would make every list slot point
		// at the same object, holding the last block's values.
		Product m_CurProduct = new Product();
		// ChianUni and ChinaMobile get the same ID here. Channels without a case, such as HappyWo
		// or None, fall to default and get a plain index string.
		switch(sim)
		{
		// StoreManager.GetProductByID matches these IDs by exact string comparison, so each ID
		// must be unique within one channel's list.
		case EImsi.ChianUni:
		{
			m_CurProduct.ID = "001";
			break;
		}
		case EImsi.ChinaMobile:
		{
			m_CurProduct.ID = "001";
			break;
		}
		case EImsi.Telecom:
		{
			m_CurProduct.ID = "5127199";
			break;
		}
		case EImsi.ChinaMobileMM: 
		{
			m_CurProduct.ID = "30000866254006";
			break;
		}
		case EImsi.Googleplay :
		{
			m_CurProduct.ID = "lb_1_2";
			break;
		}
		default:
		{
			m_CurProduct.ID = "1";
			break;
		}
		}
		// These defaults are the pricing used by every channel except Googleplay.
		m_CurProduct.CountryCode = "CN";
		m_CurProduct.CurrencyCode = "CNY";
		m_CurProduct.CurrencySymbol = "¥";
		m_CurProduct.Description = "获得999金币，一次性礼包，购买后即消失";
		m_CurProduct.Name = "首充礼包";
		// Price (the shown text, parsed by GetPriceByID) and Price_float (the number reported by
		// TalkingDataManager.PayRequest) are separate fields and have to be edited together.
		m_CurProduct.Price = "1";
		m_CurProduct.Price_float = 1;
		// VitaulMoney is the coin amount the item grants. StoreManager also reports it to
		// TalkingDataManager.PayRequest.
		m_CurProduct.VitaulMoney = 999;
		// Type 2 marks the four one-time packs at the start of the list; the coin items later use
		// Type 1.
		m_CurProduct.Type = 2;
		// Num is the item's 1-based position in the list, 1 to 8.
		m_CurProduct.Num = 1;
		// The Googleplay override replaces country, currency, symbol, description, both price
		// fields and coin amount. Name, Type and Num are not overridden, so they stay the same
		// across all channels.
		if(sim == EImsi.Googleplay)
		{
			m_CurProduct.CountryCode = "HK";
			m_CurProduct.CurrencyCode = "HKD";
			m_CurProduct.CurrencySymbol = "$";
			m_CurProduct.Description = "获得4669金币，一次性礼包，购买后即消失";
			m_CurProduct.Price = "7";
			m_CurProduct.Price_float = 7;
			m_CurProduct.VitaulMoney = 4669;
		}
		// The item is added before the variable is pointed at a new Product, so the blocks below
		// cannot change it.
		ProductList.Add(m_CurProduct);
		// Each following block repeats the same pattern: a new instance, a channel ID switch, the
		// CNY defaults, the Googleplay override, then an append.
		m_CurProduct = new Product();
		switch(sim)
		{
		case EImsi.ChianUni:
		{
			m_CurProduct.ID = "002";
			break;
		}
		case EImsi.ChinaMobile:
		{
			m_CurProduct.ID = "002";
			break;
		}
		case EImsi.Telecom:
		{
			m_CurProduct.ID = "5127200";
			break;
		}
		case EImsi.ChinaMobileMM: 
		{
			m_CurProduct.ID = "30000866254007";
			break;
		}
		case EImsi.Googleplay :
		{
			m_CurProduct.ID = "lb_2_2";
			break;
		}
		default:
		{
			m_CurProduct.ID = "2";
			break;
		}
		}
		m_CurProduct.CountryCode = "CN";
		m_CurProduct.CurrencyCode = "CNY";
		m_CurProduct.CurrencySymbol = "¥";
		m_CurProduct.Description = "获得2999金币，一次性礼包，购买后即消失";
		m_CurProduct.Name = "快手大礼包";
		m_CurProduct.Price = "5";
		m_CurProduct.Price_float = 5;
		m_CurProduct.VitaulMoney = 2999;
		m_CurProduct.Type = 2;
		m_CurProduct.Num = 2;
		if(sim == EImsi.Googleplay)
		{
			m_CurProduct.CountryCode = "HK";
			m_CurProduct.CurrencyCode = "HKD";
			m_CurProduct.CurrencySymbol = "$";
			m_CurProduct.Description = "获得3999金币，一次性礼包，购买后即消失";
			m_CurProduct.Price = "10";
			m_CurProduct.Price_float = 10;
			m_CurProduct.VitaulMoney = 3999;
		}
		ProductList.Add(m_CurProduct);
		m_CurProduct = new Product();
		switch(sim)
		{
		case EImsi.ChianUni:
		{
			m_CurProduct.ID = "003";
			break;
		}
		case EImsi.ChinaMobile:
		{
			m_CurProduct.ID = "003";
			break;
		}
		case EImsi.Telecom:
		{
			m_CurProduct.ID = "5127201";
			break;
		}
		case EImsi.ChinaMobileMM: 
		{
			m_CurProduct.ID = "30000866254008";
			break;
		}
		case EImsi.Googleplay :
		{
			m_CurProduct.ID = "lb_3_2";
			break;
		}
		default:
		{
			m_CurProduct.ID = "3";
			break;
		}
		}
		m_CurProduct.CountryCode = "CN";
		m_CurProduct.CurrencyCode = "CNY";
		m_CurProduct.CurrencySymbol = "¥";
		m_CurProduct.Description = "获得6666金币，一次性礼包，购买后即消失";
		m_CurProduct.Name = "快眼大礼包";
		m_CurProduct.Price = "18";
		m_CurProduct.Price_float = 18;
		m_CurProduct.VitaulMoney = 6666;
		m_CurProduct.Type = 2;
		m_CurProduct.Num = 3;
		if(sim == EImsi.Googleplay)
		{
			m_CurProduct.CountryCode = "HK";
			m_CurProduct.CurrencyCode = "HKD";
			m_CurProduct.CurrencySymbol = "$";
			m_CurProduct.Description = "获得4790金币，一次性礼包，购买后即消失";
			m_CurProduct.Price = "12";
			m_CurProduct.Price_float = 12;
			m_CurProduct.VitaulMoney = 4790;
		}
		ProductList.Add(m_CurProduct);
		
		m_CurProduct = new Product();
		switch(sim)
		{
		case EImsi.ChianUni:
		{
			m_CurProduct.ID = "004";
			break;
		}
		case EImsi.ChinaMobile:
		{
			m_CurProduct.ID = "004";
			break;
		}
		case EImsi.Telecom:
		{
			m_CurProduct.ID = "5127202";
			break;
		}
		case EImsi.ChinaMobileMM: 
		{
			m_CurProduct.ID = "30000866254009";
			break;
		}
		case EImsi.Googleplay :
		{
			m_CurProduct.ID = "lb_4_2";
			break;
		}
		default:
		{
			m_CurProduct.ID = "4";
			break;
		}
		}
		m_CurProduct.CountryCode = "CN";
		m_CurProduct.CurrencyCode = "CNY";
		m_CurProduct.CurrencySymbol = "¥";
		// The unlock condition in this description is only display text; nothing in this method
		// checks level progress.
		m_CurProduct.Description = "获得3990金币，一次性礼包，购买后即消失（关卡16关开启后出现）";
		m_CurProduct.Name = "通关大礼包";
		m_CurProduct.Price = "10";
		m_CurProduct.Price_float = 10;
		m_CurProduct.VitaulMoney = 3990;
		m_CurProduct.Type = 2;
		m_CurProduct.Num = 4;
		if(sim == EImsi.Googleplay)
		{
			m_CurProduct.CountryCode = "HK";
			m_CurProduct.CurrencyCode = "HKD";
			m_CurProduct.CurrencySymbol = "$";
			m_CurProduct.Description = "获得5998金币，一次性礼包，购买后即消失";
			m_CurProduct.Price = "16";
			m_CurProduct.Price_float = 16;
			m_CurProduct.VitaulMoney = 5998;
		}
		ProductList.Add(m_CurProduct);
		m_CurProduct = new Product();
		switch(sim)
		{
		case EImsi.ChianUni:
		{
			m_CurProduct.ID = "005";
			break;
		}
		case EImsi.ChinaMobile:
		{
			m_CurProduct.ID = "005";
			break;
		}
		case EImsi.Telecom:
		{
			m_CurProduct.ID = "5127203";
			break;
		}
		case EImsi.ChinaMobileMM: 
		{
			m_CurProduct.ID = "30000866254001";
			break;
		}
		case EImsi.Googleplay :
		{
			m_CurProduct.ID = "648_2";
			break;
		}
		default:
		{
			m_CurProduct.ID = "5";
			break;
		}
		}
		m_CurProduct.CountryCode = "CN";
		m_CurProduct.CurrencyCode = "CNY";
		m_CurProduct.CurrencySymbol = "¥";
		m_CurProduct.Description = "获得300金币";
		m_CurProduct.Name = "300金币";
		m_CurProduct.Price = "3";
		m_CurProduct.Price_float = 3;
		m_CurProduct.VitaulMoney = 300;
		// Type 1 marks a plain coin purchase; this item and the three after it use it.
		m_CurProduct.Type = 1;
		m_CurProduct.Num = 5;
		if(sim == EImsi.Googleplay)
		{
			m_CurProduct.CountryCode = "HK";
			m_CurProduct.CurrencyCode = "HKD";
			m_CurProduct.CurrencySymbol = "$";
			// For Googleplay this coin item gets a one-time pack description and a different coin
			// count (758 instead of 300), while Name keeps the text set above.
			m_CurProduct.Description = "获得758金币，一次性礼包，购买后即消失";
			m_CurProduct.Price = "7";
			m_CurProduct.Price_float = 7;
			m_CurProduct.VitaulMoney = 758;
		}
		ProductList.Add(m_CurProduct);
		
		m_CurProduct = new Product();
		switch(sim) 
		{
		case EImsi.ChianUni:
		{
			m_CurProduct.ID = "006";
			break;
		}
		case EImsi.ChinaMobile:
		{
			m_CurProduct.ID = "006";
			break;
		}
		case EImsi.Telecom:
		{
			m_CurProduct.ID = "5127204";
			break;
		}
		case EImsi.ChinaMobileMM: 
		{
			m_CurProduct.ID = "30000866254002";
			break;
		}
		case EImsi.Googleplay :
		{
			m_CurProduct.ID = "1318_2";
			break;
		}
		default:
		{
			m_CurProduct.ID = "6";
			break;
		}
		}
		m_CurProduct.CountryCode = "CN";
		m_CurProduct.CurrencyCode = "CNY";
		m_CurProduct.CurrencySymbol = "¥";
		m_CurProduct.Description = "获得648金币";
		m_CurProduct.Name = "648金币";
		m_CurProduct.Price = "6";
		m_CurProduct.Price_float = 6;
		m_CurProduct.VitaulMoney = 648;
		m_CurProduct.Type = 1;
		m_CurProduct.Num = 6;
		if(sim == EImsi.Googleplay)
		{
			m_CurProduct.CountryCode = "HK";
			m_CurProduct.CurrencyCode = "HKD";
			m_CurProduct.CurrencySymbol = "$";
			m_CurProduct.Description = "获得1318金币，一次性礼包，购买后即消失";
			m_CurProduct.Price = "12";
			m_CurProduct.Price_float = 12;
			m_CurProduct.VitaulMoney = 1318;
		}
		ProductList.Add(m_CurProduct);
		
		m_CurProduct = new Product();
		switch(sim)
		{
		case EImsi.ChianUni:
		{
			m_CurProduct.ID = "007";
			break;
		}
		case EImsi.ChinaMobile:
		{
			m_CurProduct.ID = "007";
			break;
		}
		case EImsi.Telecom:
		{
			m_CurProduct.ID = "5127205";
			break;
		}
		case EImsi.ChinaMobileMM: 
		{
			m_CurProduct.ID = "30000866254003";
			break;
		}
		case EImsi.Googleplay :
		{
			m_CurProduct.ID = "1998_2";
			break;
		}
		default:
		{
			m_CurProduct.ID = "7";
			break;
		}
		}
		m_CurProduct.CountryCode = "CN";
		m_CurProduct.CurrencyCode = "CNY";
		m_CurProduct.CurrencySymbol = "¥";
		m_CurProduct.Description = "获得1098金币";
		m_CurProduct.Name = "1098金币";
		m_CurProduct.Price = "10";
		m_CurProduct.Price_float = 10;
		m_CurProduct.VitaulMoney = 1098;
		m_CurProduct.Type = 1;
		m_CurProduct.Num = 7;
		if(sim == EImsi.Googleplay)
		{
			m_CurProduct.CountryCode = "HK";
			m_CurProduct.CurrencyCode = "HKD";
			m_CurProduct.CurrencySymbol = "$";
			m_CurProduct.Description = "获得2228金币，一次性礼包，购买后即消失";
			m_CurProduct.Price = "20";
			m_CurProduct.Price_float = 20;
			m_CurProduct.VitaulMoney = 2228;
		}
		ProductList.Add(m_CurProduct);
		
		m_CurProduct = new Product();
		switch(sim)
		{
		case EImsi.ChianUni:
		{
			m_CurProduct.ID = "008";
			break;
		}
		case EImsi.ChinaMobile:
		{
			m_CurProduct.ID = "008";
			break;
		}
		case EImsi.Telecom:
		{
			m_CurProduct.ID = "5127206";
			break;
		}
		case EImsi.ChinaMobileMM: 
		{
			m_CurProduct.ID = "30000866254004";
			break;
		}
		case EImsi.Googleplay :
		{
			m_CurProduct.ID = "7688_2";
			break;
		}
		default:
		{
			m_CurProduct.ID = "8";
			break;
		}
		}
		m_CurProduct.CountryCode = "CN";
		m_CurProduct.CurrencyCode = "CNY";
		m_CurProduct.CurrencySymbol = "¥";
		m_CurProduct.Description = "获得2228金币";
		m_CurProduct.Name = "2228金币";
		m_CurProduct.Price = "20";
		m_CurProduct.Price_float = 20;
		m_CurProduct.VitaulMoney = 2228;
		m_CurProduct.Type = 1;
		m_CurProduct.Num = 8;
		if(sim == EImsi.Googleplay)
		{
			m_CurProduct.CountryCode = "HK";
			m_CurProduct.CurrencyCode = "HKD";
			m_CurProduct.CurrencySymbol = "$";
			m_CurProduct.Description = "获得7688金币，一次性礼包，购买后即消失";
			m_CurProduct.Price = "68";
			m_CurProduct.Price_float = 68;
			m_CurProduct.VitaulMoney = 7688;
		}
		// Nothing is returned; the caller reads the filled list through the ref parameter.
		ProductList.Add(m_CurProduct);
		
	}
}

/// <summary>
/// A plain record for one purchasable item. Its fields are public and mutable, and StoreManager
/// hands out the same list it keeps, so changes made by a caller are seen by later lookups.
/// </summary>
public class Product
{
	public string ID;//表示所要支付的计费点ID
	public string Name;//表示所要支付的计费点显示名称
	public string Description;//表示所要支付的计费点描述
	public string Price;//表示本地显示支付的价格
	/// <summary>
	/// The numeric copy of Price, passed to TalkingDataManager.PayRequest when a purchase starts.
	/// </summary>
	public double Price_float;//表示本地显示支付的价格
	public string CurrencySymbol;//表示所要支付的计费点的价格的货币符号，示例：“￥”
	public string CurrencyCode;//表示所要支付的计费点的价格的货币标准代码
	public string CountryCode;//表示所要支付的计费点当前的国家/地区标准代码
	public double VitaulMoney;//游戏内虚拟货币支付
	/// <summary>
	/// The item kind: InitProductList uses 2 for one-time packs and 1 for coin items, and the
	/// constructor leaves 0.
	/// </summary>
	public int Type;
	/// <summary>
	/// Num is not set in the constructor, so it keeps the int default of 0 until InitProductList
	/// assigns it.
	/// </summary>
	public int Num;
	/// <summary>
	/// Every text field starts as an empty string rather than null, so GetProductByID can call
	/// CompareTo on the ID of any listed product.
	/// </summary>
	public Product()
	{
		ID = string.Empty;
		Name = string.Empty;
		Description = string.Empty;
		Price = string.Empty;
		Price_float = 0;
		CurrencySymbol = string.Empty;
		CurrencyCode = string.Empty;
		CountryCode = string.Empty;
		VitaulMoney = 0;
		Type = 0;
	}
}
/// <summary>
/// Ties one purchase in progress to its product, a quantity and a generated transaction ID. The
/// same ID is used for both the pay-request and the pay-success reports.
/// </summary>
public class BuyProductInfo
{
	public Product ProductInfo;
	public int Count;
	public string transactionIdentifier;//SDK平台交易号
	/// <summary>
	/// P is stored as given; it is null when GetProductByID found no matching ID.
	/// </summary>
	public BuyProductInfo(Product P, int C,string TID)
	{
		ProductInfo = P;
		Count = C;
		transactionIdentifier = TID;
	}
}
