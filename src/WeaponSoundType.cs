/*
 * Names weapon sound kinds, grouped as long, short and magic sounds.
 */
using UnityEngine;

public enum WeaponSoundType
{
	Long_Hew,
	Long_Sweep,
	Long_Swipe,
	Short_Hew,
	Magic_Fan,
	ShowMagic
}
