/*
 * Carries a public list of UpdateHero entries; without an initializer it starts null.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UpdateHeroData
{
	public List<UpdateHero> updateHeros;
}
