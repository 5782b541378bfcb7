/*
 * Holds the prestige, silver and exp values of a sweep answer.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class StageSweepExecuteData
{
	public int prestige;
	public int money;
	public int exp;
}
