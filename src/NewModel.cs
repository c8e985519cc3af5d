using UnityEngine;

/// <summary>
/// Pairs a model object with a byte counter, which wraps from 255 back to 0 when incremented.
/// </summary>
public class NewModel
{
    /// <summary>
    /// 模型
    /// </summary>
    public GameObject obj;
    /// <summary>
    /// 次数
    /// </summary>
    public byte count;

    /// <summary>
    /// 构造
    /// </summary>
    public NewModel()
    {
        count = 0;
    }
}
