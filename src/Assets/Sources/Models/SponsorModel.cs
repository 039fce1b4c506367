/*
 * Keeps a catalogue of sponsor configs grouped by category and a separate list of signed sponsors.
 * The methods combine the two to answer whether a category is taken, how many categories are still
 * open, which signed deals can be collected, and how many days a deal has left. Replacing the
 * signed list through AddSignedSponsors raises OnSignedSponsorsDidChange.
 */
using System.Linq;
using System.Collections.Generic;
using Alsanor.RoadToGlory.Economy;
using Alsanor.RoadToGlory.Util;
using System;

namespace Alsanor.RoadToGlory.Models
{
	public class SponsorModel : ISponsorModel
	{

		public event Action OnSignedSponsorsDidChange;

		[Inject]
		public ITimeUtil TimeUtil { get; set; }

		private Dictionary<string, List<SponsorConfig>> sponsorsByCategory = new Dictionary<string, List<SponsorConfig>>();
		private List<SignedSponsor> signedSponsors = new List<SignedSponsor>();

		public void AddSponsor(SponsorConfig sponsor)
		{
			// Relies on GetSponsorsForCategory creating the category list when it is missing, so a
			// new category needs no setup.
			List<SponsorConfig> sponsorList = GetSponsorsForCategory(sponsor.SponsorCategory);
			sponsorList.Add(sponsor);
		}

		public void AddSignedSponsors(List<SignedSponsor> signedSponsors)
		{
			// Stores the caller's list reference, so ClearSignedSponsors later empties that same
			// list instance.
			this.signedSponsors = signedSponsors;
			if(OnSignedSponsorsDidChange != null)
			{
				OnSignedSponsorsDidChange();
			}
		}

		public void ClearSponsors()
		{
			sponsorsByCategory.Clear();
		}

		/// <summary>
		/// Unlike AddSignedSponsors, this does not raise OnSignedSponsorsDidChange.
		/// </summary>
		public void ClearSignedSponsors()
		{
			signedSponsors.Clear();
		}

		public bool HasAnySponsorSigned()
		{
			return signedSponsors.Count > 0;
		}

		public List<string> GetCategories()
		{
			return sponsorsByCategory.Keys.ToList();
		}

		/// <summary>
		/// A lookup adds the category with an empty list when it is missing. Even a read-only query
		/// therefore adds a category that GetCategories and OpenSponsorCategories will count.
		/// </summary>
		public List<SponsorConfig> GetSponsorsForCategory(string category)
		{
			if(!sponsorsByCategory.ContainsKey(category))
			{
				sponsorsByCategory.Add(category, new List<SponsorConfig>());
			}

			return sponsorsByCategory[category];
		}

		public SponsorConfig GetSponsorByCategoryAndType(string category, string type)
		{
			List<SponsorConfig> configs = GetSponsorsForCategory(category);

			return configs.Where(x => x.SponsorType.Equals(type)).FirstOrDefault();
		}

		/// <summary>
		/// Counts catalogue categories that have no signed sponsor. For example, 4 categories with
		/// 1 signed gives 3. A signed sponsor whose category is not in the catalogue does not lower
		/// the count.
		/// </summary>
		public int OpenSponsorCategories()
		{
			int openCategories = sponsorsByCategory.Keys.Count;

			foreach(string category in sponsorsByCategory.Keys)
			{
				if(IsCategorySigned(category))
				{
					openCategories--;
				}
			}

			return openCategories;
		}

		public bool IsSponsorSigned(string hash)
		{
			return signedSponsors.Any(x => x.Hash.Equals(hash));
		}

		public bool IsCategorySigned(string category)
		{
			return signedSponsors.Any(x => x.SponsorCategory.Equals(category));
		}

		public SignedSponsor GetSignedSponsorForCategory(string category)
		{
			return signedSponsors.Where(x => x.SponsorCategory.Equals(category)).FirstOrDefault();
		}

		public List<SponsorConfig> GetCollectableSponsors()
		{
			List<SponsorConfig> collectableSponsors = new List<SponsorConfig>();
			foreach(var signedSponsor in signedSponsors)
			{
				if(signedSponsor.IsCollectable)
				{
					
					// When no config matches, FirstOrDefault returns null and that null is added
					// to the result.
					SponsorConfig sponsor = GetSponsorByCategoryAndType(signedSponsor.SponsorCategory, signedSponsor.SponsorType);

					collectableSponsors.Add(sponsor);
				}
			}
			return collectableSponsors;
		}

		/// <summary>
		/// Adds up the amount of the given type across all signed sponsors. It returns 0 when none
		/// hold that type.
		/// </summary>
		public int GetCollectableOfType(EconomyType type)
		{
			int amount = 0;
			foreach(var signedSponsor in signedSponsors)
			{
				if(signedSponsor.Collectables.ContainsKey(type))
				{
					amount += signedSponsor.Collectables[type];
				}
			}

			return amount;
		}

		public int DaysUntilSponsorIsUnsigned(SignedSponsor signedSponsor)
		{
			// TimeSpan.Days keeps whole days only, dropping any partial day. The value is negative
			// when the end date is before the adjusted current time.
			return (signedSponsor.EndDate.Date - TimeUtil.CurrentTime.AbsoluteStart()).Days;
		}
	}
}
