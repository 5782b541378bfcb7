public class SkillBetData {
	public int result;					// 抛投成功与否  0表示成功
	public int mode;					// 抛投模式
	public int gainSP;					// 获得的技能点
	public long[] consumeSkillIndexes;	// 消耗的技能索引
	
	public BetResult betResult;			// 抛投结果
}
