/*
 * Declares an empty class; nothing is stored or computed here.
 */
using UnityEngine;

public class HeartBeatData {

}
