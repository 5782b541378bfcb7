public class EnergyRefreshMessage
{
    public int order;
    public int energy;
    public long lastRefreshTime;
}

public class ContributionRefreshMessage
{
    /// <summary>
    /// 贡献值
    /// </summary>
    public int contribution;
    /// <summary>
    /// 数据上次刷新时间（时间戳）
    /// </summary>
    public long lastRefreshTime;
}
