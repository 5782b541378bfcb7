/*
 * Holds a public list of int IDs, updateIDs, which starts null.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UpdateTaskData
{
	public List<int> updateIDs;
}
