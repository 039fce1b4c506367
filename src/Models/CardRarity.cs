/*
 * Three rarity tiers, matching the plain, _rare and _legendary suffixes used in CardType.
 */
namespace Alsanor.RoadToGlory.Models {
    public enum CardRarity {
        Normal,
        Rare,
        Legendary
    }
}
