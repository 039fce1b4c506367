/*
 * Reads and writes JSON files under Unity's persistent data directory. The game state is written
 * by the injected writer to one fixed file name. On load, if that file exists, it is parsed once
 * and the same root object is passed to the user data, game state and customization parsers, in
 * that order. Other JSON can be saved and loaded by a relative path.
 */
using LitJson;
using System.IO;
using System.Text;

using UnityEngine;

using Alsanor.RoadToGlory.Parser;
using Alsanor.RoadToGlory.User;

namespace Alsanor.RoadToGlory.LocalStorage
{
	public class LocalStorage : ILocalStorage
	{
		[Inject]
		public IGameStateParser GameStateParser {get;set;}

		[Inject]
		public IUserDataParser UserDataParser {get;set;}

		[Inject]
		public IGamestateJsonWriter GameStateWriter {get;set;}

		[Inject]
		public IUserCustomizationDataParser UserCustomizationDataParser {get; set;}

		private const string DATA_PATH = "HIDDEN_BACON_STASH";

		public void PersistGamestate()
		{
			string jsonString = GameStateWriter.CreateJsonFormattedGamestate ();
			File.WriteAllText (FullPath(DATA_PATH), jsonString);
		}

		public void PersistJson(JsonData json, string path)
		{
		    File.WriteAllText (FullPath(path), json.ToJson (), Encoding.UTF8);
		}

		public JsonData LoadJson(string path)
		{
			string rawData = File.ReadAllText (FullPath (path));
			// File.ReadAllText throws when the file is missing, so callers should check Exists
			// first.
			return JsonMapper.ToObject (rawData);
		}

		public void ApplyPersistedGamestate()
		{
			// If no saved state exists, this does nothing and the models keep their current
			// values.
			if(Exists(DATA_PATH))
			{
				string jsonString = File.ReadAllText (FullPath (DATA_PATH));
				JsonData jsonData = JsonMapper.ToObject (jsonString);

				UserDataParser.Parse (jsonData);
				GameStateParser.Parse (jsonData);
				UserCustomizationDataParser.Parse (jsonData);
			}
		}

		public void RemovePersistedGamestate()
		{
			if(Exists(DATA_PATH))
			{
				File.Delete (FullPath (DATA_PATH));
			}
		}

		public bool Exists(string path)
		{
			return File.Exists (FullPath (path));
		}

		private string FullPath(string path)
		{
			// With Path.Combine, an absolute path argument replaces the persistent data directory
			// instead of being placed inside it.
			return Path.Combine (Application.persistentDataPath, path);
		}
	}
}
