/*
 * An asynchronous command that loads the game configuration and hands it to the config parser. It
 * first asks the backend for the current config version hash. If that hash matches the stored one
 * and a cached copy exists, it parses the cached copy. Otherwise it downloads that version, parses
 * it and then caches it together with the new hash. The command stays alive across the callbacks
 * until Release or Fail ends it.
 */
using System;

using UnityEngine;

using LitJson;
using strange.extensions.command.impl;

using Alsanor.RoadToGlory.Net.Http;
using Alsanor.RoadToGlory.Persistance;
using Alsanor.RoadToGlory.LocalStorage;

namespace Alsanor.RoadToGlory.Commands.Config
{	
	public class LoadConfigs : Command
	{
		const string ALL_SHA1_KEY = "ALL_SHA1";
		const string ALL_CONFIG_KEY = "ALL_CONFIG";

		[Inject]
		public IBackendRequestFactory RequestFactory { get; set; }
		[Inject]
		public IBackendService Service { get; set; }
		[Inject]
		public IConfigParser ConfigParser { get; set; }
		[Inject]
		public IBaconStorage BaconStorage { get; set; }
		[Inject]
		public ILocalStorage LocalStorage { get; set; }

		public override void Execute ()
		{
			// Retain keeps the command from finishing when Execute returns. Every path below must
			// end in either Release or Fail.
			Retain ();
			var cmd = RequestFactory.GetConfigVersion();
			Service.SendRequest(cmd, OnGetConfigVersionSuccess, OnGetConfigVersionFail);
		}
		
		private void OnGetConfigVersionSuccess (IBackendResponse configVersionResponse)
		{
			ParseConfigVersion(configVersionResponse.AsJson);
		}
		
		private void OnGetConfigVersionFail (BackendException error)
		{
			Fail ();
		}
		
		void ParseConfigVersion (JsonData json)
		{
			var oldSha1 = BaconStorage.LoadText(ALL_SHA1_KEY);
			var newSha1 = json["config_version"].ToString();
			// The cache is used only when the hashes are equal and the stored JSON exists. A hash
			// saved without its JSON still forces a download.
			if (oldSha1.Equals(newSha1) && LocalStorage.Exists(ALL_CONFIG_KEY))
				LoadConfigFromLocalStorage ();
			else
				LoadConfigFromBackend (newSha1);
		}

		private void LoadConfigFromBackend (string newSha1)
		{
			var cmd = RequestFactory.GetConfig (newSha1);
			Service.SendRequest(cmd,
			                    (IBackendResponse response) =>
			                    {
									// The config is parsed before it is saved, and the hash and
									// JSON are written only after Parse returns. Release comes
									// last, so anything waiting on this command sees parsed
									// models.
									ConfigParser.Parse (response.AsJson);
									SaveConfigToPlayerPrefs (newSha1, response);
									Release ();
				                },
			                    (BackendException error) =>
			                    {
				                  	Fail();
				                }
			                   );
		}

		private void LoadConfigFromLocalStorage ()
		{
			// Passes the cached payload to the same parser, so both paths fill the models
			// identically.
			var json = LocalStorage.LoadJson (ALL_CONFIG_KEY);
			ConfigParser.Parse (json);
			Release ();
		}

		void SaveConfigToPlayerPrefs (string newSha1, IBackendResponse response)
		{
			BaconStorage.SaveText (ALL_SHA1_KEY, newSha1, true);
			LocalStorage.PersistJson (response.AsJson, ALL_CONFIG_KEY);
		}
	}
}
