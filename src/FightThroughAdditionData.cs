/*
 * Declares a class with only an empty public constructor and no data.
 */
using UnityEngine;

public class FightThroughAdditionData {

	public FightThroughAdditionData() {}
}
