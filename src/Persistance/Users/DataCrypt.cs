/*
 * Saves objects as plain JSON text files under the app's persistent data folder and loads them
 * back, taking paths relative to that folder. Failures on either side are logged as warnings; Load
 * then returns null, as it also does for a missing file.
 */
using System;
using System.IO;
using UnityEngine;

namespace Alsanor.RoadToGlory.Persistance
{
	public static class DataCrypt
	{
		public static void Save(object data, string path)
		{
			try
			{
				var str = LitJson.JsonMapper.ToJson(data);
				// Replaces any file already at that path.
				File.WriteAllText(FullPath(path), str);
			}
			catch (Exception e)
			{

				Debug.LogWarning("FAILED TO SAVE TO " + path + " " + e);
			}
		}

		public static T Load<T>(string path) where T : class
		{
			try
			{
				if (Exists(path))
				{
					var str = File.ReadAllText(FullPath(path));
					return LitJson.JsonMapper.ToObject<T>(str);
				}

			}
			catch (Exception e)
			{

				Debug.LogWarning("FAILED TO LOAD FROM " + path + " " + e);
			}

			return null;
		}

		public static bool Exists(string path)
		{
			return File.Exists(FullPath(path));
		}

		private static string FullPath(string path)
		{
			return Path.Combine(Application.persistentDataPath, path);
		}
	}
}
