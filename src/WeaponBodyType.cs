/*
 * Names three weapon body variants, from W01 through W03.
 */
using UnityEngine;

public enum WeaponBodyType
{
	W01,
	W02,
	W03
}
