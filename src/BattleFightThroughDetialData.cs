/*
 * Has no members and holds nothing.
 */
using UnityEngine;

public class BattleFightThroughDetialData
{
}
