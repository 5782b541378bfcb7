/*
 * Holds the refreshed state of one equipment item from an update reply.
 */
using UnityEngine;

public class EquipmentUpdateData {
    
    public PlayerEquipment newEquipment;
}
