/*
 * Has no members; its parser returns an empty instance.
 */
using UnityEngine;

public class BossBuyTokenGoodsData
{
}
