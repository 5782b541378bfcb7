/*
 * Holds the new PlayerSkill that a skill update answer carries.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SkillUpdateData
{
	public PlayerSkill newSkill;
}
