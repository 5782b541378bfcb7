/*
 * Declares an empty class that carries no data and has no methods.
 */
using UnityEngine;

public class ChatSendData{


}
