/*
 * Declares a class with no fields or methods, so it adds no behavior.
 */
using UnityEngine;

public class MessageDataRequester {

}
