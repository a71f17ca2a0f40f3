namespace IntelligentPlanning
{
    /// <summary>
    /// 用 PTBase 默认协议的盘口
    /// </summary>
    public class FDYL : PTBase
    {
    }
}
