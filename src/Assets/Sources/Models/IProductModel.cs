using System.Collections.Generic;

namespace Alsanor.RoadToGlory.Economy
{
    public interface IProductModel
    {
        List<IProduct> Products { get; }

        void AddProducts(params IProduct[] products);

        IProduct GetProductById(string id);

        List<IProduct> ProductsByGainType(EconomyType type);
    }
}
