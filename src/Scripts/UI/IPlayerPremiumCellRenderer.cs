/*
 * Renders a PremiumTransferMarketPlayer into a PlayerPremiumCell; the special-ability calls take
 * no cell argument.
 */
using UnityEngine;
using Alsanor.RoadToGlory.Transfer;

namespace Alsanor.RoadToGlory.UI
{
    public interface IPlayerPremiumCellRenderer
    {
        void Render(PremiumTransferMarketPlayer transferMarketPlayer, PlayerPremiumCell view);
        void HideSpecialAbility();
        void UpdateWithSpecialAbilityIcon(Sprite icon);
    }
}
