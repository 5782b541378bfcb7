/*
 * Holds the gained SP and the skill indexes consumed by a recycle.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SkillRecycleData
{
	public int gainSP;
	public long[] consumeSkillIndexes;
}
