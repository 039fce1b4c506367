namespace Alsanor.RoadToGlory.Economy
{
    public interface IProduct
    {
        string Id { get; }

        float Cost { get; }

        EconomyType CostType { get; }

        int Gain { get; }

        EconomyType GainType { get; }
    }
}
