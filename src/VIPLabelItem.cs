/*
 * Holds the label that shows one line of a VIP level's description.
 */
using UnityEngine;


public class VIPLabelItem : MonoBehaviour {

    public UILabel Context;


}
