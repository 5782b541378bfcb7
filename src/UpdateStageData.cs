/*
 * Holds a public list of UpdateStage entries, null until assigned.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UpdateStageData
{
	public List<UpdateStage> updateStages;
}
