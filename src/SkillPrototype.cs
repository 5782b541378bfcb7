/*
 * Holds skill prototypes. One lookup returns the first skill with the given ID, the other the
 * first grade entry of a skill with the given grade. Each returns a new default object when none
 * matches.
 */
using System.Collections.Generic;

public class SkillPrototype
{
	public List<SkillData> skills;
	
	public static SkillData getSkillPrototype(SkillPrototype pSkillPrototype, int pSkillID)
	{
		foreach(SkillData _skill in pSkillPrototype.skills)
		{
			if(_skill.skillID == pSkillID)
			{
				return _skill;
			}
		}
		
		return new SkillData();
	}
	
	public static SkillGradeValue getSkillGradeValueByGrade(SkillData pSkillData, int pGrade)
	{
		foreach(SkillGradeValue _gradeValue in pSkillData.gradeValues)
		{
			if(_gradeValue.grade == pGrade)
			{
				return _gradeValue;
			}
		}
		
		return new SkillGradeValue();
	}
}
