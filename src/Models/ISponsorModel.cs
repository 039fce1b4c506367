/*
 * Sponsor catalogue grouped by category and type, plus the signed sponsors. It answers queries on
 * signing state, collectable sponsors and amounts per currency, open categories, and days left on
 * a signing. OnSignedSponsorsDidChange reports changes to the signed set.
 */
using System;
using System.Collections.Generic;
using Alsanor.RoadToGlory.Economy;

namespace Alsanor.RoadToGlory.Models {
    public interface ISponsorModel {
        event Action OnSignedSponsorsDidChange;

        void AddSponsor(SponsorConfig sponsor);
        void AddSignedSponsors(List<SignedSponsor> signedSponsors);
        void ClearSponsors();
        void ClearSignedSponsors();

        bool HasAnySponsorSigned();

        List<SponsorConfig> GetSponsorsForCategory(string category);
        List<SponsorConfig> GetCollectableSponsors();

        SponsorConfig GetSponsorByCategoryAndType(string category, string type);

        List<string> GetCategories();
        bool IsCategorySigned(string category);
        /// <summary>
        /// Signing is checked here by a hash string, whereas IsCategorySigned takes a category
        /// name.
        /// </summary>
        bool IsSponsorSigned(string hash);

        int OpenSponsorCategories();

        SignedSponsor GetSignedSponsorForCategory(string category);

        int GetCollectableOfType(EconomyType type);

        int DaysUntilSponsorIsUnsigned(SignedSponsor signedSponsor);
    }
}
