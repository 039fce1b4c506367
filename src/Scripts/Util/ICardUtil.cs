/*
 * Maps a CardType to another CardType and to a CardRarity.
 */
using Alsanor.RoadToGlory.Models;

namespace Alsanor.RoadToGlory.Util
{
    public interface ICardUtil
    {
        CardType GetBaseType(CardType card);
        CardRarity GetSpecialType(CardType card);
    }
}
