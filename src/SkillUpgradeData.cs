/*
 * Holds the upgraded skill's index, its level and the SP consumed.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SkillUpgradeData
{
	public long skillIndex;
	public int skillLevel;
	public int consumeSP;
}
