// Stands in for the device-id helper (Device.UUID): a GUID made once and kept in a file in Application.persistentDataPath.
using System;
using System.IO;
using UnityEngine;

public static class Device
{
	private static string uuid;
	private static string uuidFolder;

	public static string UUID
	{
		get
		{
			string tFolder = Application.persistentDataPath;
			if (uuid == null || uuidFolder != tFolder)
			{
				string tPath = Path.Combine(tFolder, "device_uuid.txt");
				uuid = File.Exists(tPath) ? File.ReadAllText(tPath).Trim() : string.Empty;
				if (uuid.Length == 0)
				{
					uuid = Guid.NewGuid().ToString();
					Directory.CreateDirectory(tFolder);
					File.WriteAllText(tPath, uuid);
				}
				uuidFolder = tFolder;
			}
			return uuid;
		}
	}
}
