/*
 * Selects which group of heroes is shown: All, Army or Visit.
 */
using UnityEngine;

public enum View_HeroShowType
{
	All,
	Army,
	Visit
}
