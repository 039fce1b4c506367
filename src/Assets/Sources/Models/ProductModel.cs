/*
 * Holds the product catalogue in a dictionary keyed by product Id, so each Id maps to one product.
 * Callers load it through AddProducts and query it by gain type or by Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alsanor.RoadToGlory.Economy;
using Alsanor.RoadToGlory.User;

namespace Alsanor.RoadToGlory.Economy
{
	public class ProductModel : IProductModel {

		private Dictionary<string, IProduct> _products = new Dictionary<string, IProduct>();

		[Inject]
		public IUserController UserController { get; set; }

		public List<IProduct> Products
		{
			get
			{
					// Builds a new list on each read, so callers get a snapshot that does not
					// change when products are added later.
					return _products.Values.ToList();
			}
		}


		public void AddProducts(params IProduct[] products)
		{
			foreach (IProduct product in products)
			{
				// The indexer overwrites, so a later product with an existing Id replaces the
				// earlier one instead of throwing.
				_products[product.Id] = product;
			}
		}

		public List<IProduct> ProductsByGainType(EconomyType type)
		{
			var productsByType = new List<IProduct>();

			// This is a linear scan over every product, and the results keep the dictionary's
			// enumeration order.
			foreach(var current in _products)
			{
				bool isCorrectProductType = current.Value.GainType.Equals(type);
				if (isCorrectProductType)
				{
					productsByType.Add(current.Value);
				}
			}

			return productsByType;
		}

		public IProduct GetProductById(string id)
		{
			if (_products.ContainsKey(id))
			{
				return _products[id];
			}
			// A missing Id gives null rather than an exception, so callers must check the result.
			return null;
		}
	}


}
