/*
 * Carries a single integer count, newCount, and has no logic of its own.
 */
using UnityEngine;

public class ChatNotifyData{

    public int newCount;

}
