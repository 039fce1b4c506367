/*
 * Keeps a stored list of player ID strings, read and written through the base class's _data under
 * a fixed storage key. AddPlayer and Clear change the list and then call Save. The explicit
 * interface property passes OnChange straight through to the base class's OnChange.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Alsanor.RoadToGlory.Transfer;

namespace Alsanor.RoadToGlory.Models
{
	public class NewlyAddedPlayersModel : AbstractSimpleDataModel<List<string>>, INewlyAddedPlayersModel
	{
		protected override string StorageKey
		{
			get { return "newly_added_players"; }
		}

		public bool HasNewPlayers
		{
			get
			{
				return !_data.IsNullOrEmptyCollection();
			}
		}

		/// <summary>
		/// Returns the list itself, not a copy, so changes a caller makes here are not followed by
		/// Save.
		/// </summary>
		public IList<string> GetPlayerIds()
		{
			return _data;
		}

		public void AddPlayer(TransferMarketPlayer transferMarketPlayer)
		{
			// There is no duplicate check, so adding the same player twice stores the ID twice.
			_data.Add(transferMarketPlayer.PlayerData.ID);
			Save();
		}

		public bool ContainsPlayer(string playerId)
		{
			return _data.Contains(playerId);
		}

		public void Clear()
		{
			_data.Clear();
			Save();
		}

		Action INewlyAddedPlayersModel.OnChange
		{
			get
			{
				return OnChange;
			}
			set
			{
				OnChange = value;
			}
		}

	}
}
