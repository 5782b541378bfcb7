public class SkillChangeData {
	public int heroID;				// 修改技能的精灵ID
	public PlayerSkill newSkill;	// 添加的技能
	public PlayerSkill oldSkill;	// 替换的技能
}
