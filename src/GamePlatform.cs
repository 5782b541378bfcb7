using System.Security.Cryptography;
using UnityEngine;
using ICSharpCode.SharpZipLib.Zip.Compression;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;
#if UNITY_EDITOR
	using UnityEditor;
#endif
/// <summary>
/// 游戏平台
/// </summary>

public enum GamePlatform {
	Default,
	Ios,
	Android,
}
;
