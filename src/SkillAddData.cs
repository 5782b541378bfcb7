public class SkillAddData {
	public int heroID;				// 添加技能的精灵ID
	public PlayerSkill newSkill;	// 添加的技能
}
