/*
 * Records which tooltip keys have been shown, with add, remove and check operations.
 */
namespace Alsanor.RoadToGlory.Models {
    public interface ITooltipModel
    {
        void AddShownTooltip(string tooltipKey);
        void RemoveShownTooltip(string tooltipKey);
        bool IsTooltipShown(string tooltipKey);
    }
}
