using System;
using Alsanor.RoadToGlory.Models;

namespace Alsanor.RoadToGlory.Util
{
    public class CardUtil : ICardUtil
    {
        private const string RareSuffix = "_rare";
        private const string LegendarySuffix = "_legendary";

        public CardType GetBaseType(CardType card)
        {
            string name = card.ToString();
            foreach (var suffix in new[] { RareSuffix, LegendarySuffix })
            {
                if (name.EndsWith(suffix))
                {
                    return (CardType)Enum.Parse(typeof(CardType), name.Substring(0, name.Length - suffix.Length));
                }
            }
            return card;
        }

        public CardRarity GetSpecialType(CardType card)
        {
            string name = card.ToString();
            if (name.EndsWith(LegendarySuffix))
            {
                return CardRarity.Legendary;
            }
            return name.EndsWith(RareSuffix) ? CardRarity.Rare : CardRarity.Normal;
        }
    }
}
