/*
 * Fills the contracts model from the "chalcon" section. Each entry's key names a CompetitionType
 * and its "time" value becomes that contract's cooldown.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using LitJson;

using Alsanor.RoadToGlory.Models;

namespace Alsanor.RoadToGlory.Commands.Config
{	
	public class ContractsConfigParser : IContractsConfigParser
	{
		[Inject]
		public IContractsModel ContractsModel { get; set; }
		
		public void Parse (JsonData json)
		{
			// Each entry is handled in its own try block. A key that is not a CompetitionType name
			// (Enum.Parse is case-sensitive), or a missing "time" field, logs an error for that
			// key only, and the remaining entries still load.
			foreach (KeyValuePair<string, JsonData> keyValue in json.AsDictionary) 
			{
				try
				{
					Contract contract = new Contract();
					contract.coolDown = keyValue.Value.ParseInt32("time");
					CompetitionType contractType = (CompetitionType) Enum.Parse(typeof(CompetitionType), keyValue.Key);
					ContractsModel.AddContractForType (contractType, contract);
				}
				catch (Exception exception)
				{
					Debug.LogError("LoadContracts error, keyValue: " + keyValue.Key + " " + exception);
				}
			}
		}
		
		public string JsonKey ()
		{
			return "chalcon";
		}
	}
}
