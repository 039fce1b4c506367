namespace Alsanor.RoadToGlory.UI
{
    public interface ICupTableSeparatorProvider : IAssetProvider<CupTableSeparator, RewardSeparatorData>
    {
    }
}
