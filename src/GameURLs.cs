/*
 * Holds the static address pieces for the account server: two base hosts, a path into the packaged
 * assets, and relative action paths. Each action path ends in "?" so query parameters can be
 * appended directly. A TestAccountServer set mirrors the five live actions.
 */
using UnityEngine;

public class GameURLs 
{
	/// <summary>
	/// Builds a jar:file URL to the assets folder inside the package at Application.dataPath,
	/// evaluated once when the class is first used.
	/// </summary>
	public static string AssetsPathURL = "jar:file://" + Application.dataPath + "!/" + "assets/";
	//Inside
	public static string inside = "http://203.0.113.1:7070/";
	//Outside
	public static string outside = "http://203.0.113.2:7070/";

	public static string startAction = "AccountServer/startupAction!startup?";
	public static string loginAction = "AccountServer/loginAction!accountLogin?";
	public static string registerAction = "AccountServer/registerAction!accountRegister?";
	public static string serverAction = "AccountServer/serverAction!getServerList?";
	public static string chooseAction = "AccountServer/chooseServerAction!chooseServer?";

	public static string testStartAction = "TestAccountServer/startupAction!startup?";
	public static string testLoginAction = "TestAccountServer/loginAction!accountLogin?";
	public static string testRegisterAction = "TestAccountServer/registerAction!accountRegister?";
	public static string testServerAction = "TestAccountServer/serverAction!getServerList?";
	public static string testChooseAction = "TestAccountServer/chooseServerAction!chooseServer?";
}
