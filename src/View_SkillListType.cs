/*
 * Selects between a normal and a choosing mode for skill lists.
 */
using UnityEngine;

public enum View_SkillListType
{
	Normal,
	Choose
}
