/*
 * Declares an empty class without any fields or methods.
 */
using UnityEngine;

public class LoginData {

}
