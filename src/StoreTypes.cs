/// <summary>
/// Billing channel reported by the Android activity (StoreManager.JavaCallAndriodInit).
/// </summary>
public enum EImsi
{
    None,
    ChianUni,
    ChinaMobileMM,
    Telecom,
    ChinaMobile,
    HappyWo,
    Googleplay,
}

/// <summary>
/// 购买成功
/// </summary>
public delegate void BuySuccessNotfie(string ID, int Count);

/// <summary>
/// 购买失败
/// </summary>
public delegate void BuyFailedNotife(string ID, int Count, int FailedType);

/// <summary>
/// 商店初始化完成, status is the store's init step (-1 not initialised)
/// </summary>
public delegate void StoremanagerInitFinish(int status);
