using System;
using System.Collections.Generic;
using Alsanor.RoadToGlory.Economy;

namespace Alsanor.RoadToGlory.Models
{
    public class SignedSponsor
    {
        public string SponsorCategory { get; set; }

        public string SponsorType { get; set; }

        public string Hash
        {
            get { return SponsorCategory + "_" + SponsorType; }
        }

        public Dictionary<EconomyType, int> Collectables { get; set; } = new Dictionary<EconomyType, int>();

        public bool IsCollectable { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }
    }
}
