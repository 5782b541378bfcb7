/*
 * Holds the sweep check answer: cooldown, perTime value and maximum sweep count.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class StageSweepCheckData
{
	public long cdTime;
	public int cdTimePerAdd;
	public int maxSweepCount;
}
