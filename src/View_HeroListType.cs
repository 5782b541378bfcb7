/*
 * Selects one of four modes for a hero list: Normal, Impart, Change, Join.
 */
using UnityEngine;

public enum View_HeroListType
{
	Normal,
	Impart,
	Change,
	Join
}
