/*
 * A public list of UpdateItem entries and nothing else; it starts null.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UpdateItemData
{
	public List<UpdateItem> updateItems;

}
