public class PlayerContributionData
{
    /// <summary>
    /// 当前贡献值
    /// </summary>
    public int currentContribution;
    /// <summary>
    /// 贡献值数据的上一次刷新时间
    /// </summary>
    public long recoverTime;
}
