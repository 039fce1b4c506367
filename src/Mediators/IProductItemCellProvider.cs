/*
 * Asset provider pairing ProductItemView with IProduct, plus a settable ProductType of type
 * EconomyType.
 */
using Alsanor.RoadToGlory.Economy;
using Alsanor.RoadToGlory.UI;

namespace Alsanor.RoadToGlory.Mediators
{
	public interface IProductItemCellProvider: IAssetProvider<ProductItemView, IProduct>
	{
		EconomyType ProductType { get; set; }
	}
}
