/*
 * Holds a public list of UpdateSkill entries, null until assigned.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UpdateSkillData
{
	public List<UpdateSkill> updateSkills;
}
