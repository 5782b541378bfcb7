/*
 * Holds a sale's silver total and the indexes of the sold equipment.
 */
using UnityEngine;

public class EquipmentSellData {

    public int totalMoney;
    public long[] soldEquipmentIndexes;

}
