/*
 * Marry activity records: the check holds times left, the next VIP level's times and two costs,
 * while execute reports the outcome, gained SP and the 64-bit indexes of consumed skills.
 */
using System;
using System.Collections.Generic;

public class ActivityMarryCheckData
{
    public int times;
    public int nextVIP;
    public int nextVipTimes;
    public int doubleCost;
    public int allCost;
}

public class ActivityMarryExecuteData
{
    public int times;
	public bool isRight;
	public int gainedSP;
	public List<Int64> consumedSkillIndexes;
}
