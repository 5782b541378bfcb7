/*
 * Declares an empty class with no fields, methods or behaviour.
 */
using UnityEngine;

public class CDKeyData
{


}
