/*
 * Declares an empty class that holds no data and defines no methods.
 */
using UnityEngine;

public class FightThroughInitData {

	
}
