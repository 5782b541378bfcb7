/*
 * Reads text files from Application.persistentDataPath, joining that folder and the file name with
 * a slash.
 */
using UnityEngine;
using System.IO;

public class FileTool
{
	public FileTool ()
	{
	}
	
	/// <summary>
	/// Reads the text.
	/// </summary>
	/// <returns>
	/// The text.
	/// </returns>
	/// <param name='fileName'>
	/// File name.
	/// </param>
	public static string readText(string fileName)
	{
		// A missing file gives an empty string instead of an exception, and the existence check
		// also logs the folder through Debugger.
		if(Exists(fileName)){
			using(StreamReader reader = new StreamReader(getPrePath()+"/"+fileName)) {
				return reader.ReadToEnd();
			}
		}
		
		return string.Empty;
	}
	
	/// <summary>
	/// Exists the specified fileName.
	/// </summary>
	/// <returns>
	/// The exists.
	/// </returns>
	/// <param name='fileName'>
	/// File name.
	/// </param>
	public static bool Exists(string fileName)
	{
		Debugger.print(getPrePath());
		return File.Exists(getPrePath()+"/"+fileName);
	}
	
	public static string getPrePath(){ return Application.persistentDataPath;}
}
