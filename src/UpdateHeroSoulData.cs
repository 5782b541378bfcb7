/*
 * Holds a public list of UpdateHeroSoul entries, which stays null until assigned.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UpdateHeroSoulData
{
	public List<UpdateHeroSoul> updateHeroSouls;
}
