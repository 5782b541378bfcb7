/*
 * Declares an empty class with no members at all.
 */
using UnityEngine;

public class FightThroughRewardData {

	
}
