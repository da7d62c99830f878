/*
 * Receives product details and publishes them through a static read-only property shared by all
 * instances. OnSuccess deserializes the raw json as a Product array and builds a new list from it.
 */
using System;
using System.Collections.Generic;
using JsonFx.Json;

namespace NativePlatform
{
    public class ProductsResponse : NativePlatformResponseBase<ProductsResponse.Dto>
    {
        private static List<Product> _productList;
        public static List<Product> productList { get { return _productList; } }

        public ProductsResponse(Action<ProductsResponse.Dto> onSuccess, Action<TalsaRa.ErrorDto> onError) : base()
        {
            this.onSuccess = onSuccess;
            this.onError = onError;
        }

        protected override void OnSuccess()
        {
            Product[] productArray = JsonReader.Deserialize<Product[]>(json);
            
            // The list is replaced rather than cleared, so any code still holding the old list
            // keeps the earlier products.
            _productList = new List<Product>();
            foreach (Product product in productArray) {
                _productList.Add(product);
            }
        }

        public class Dto : ResponseDtoBase
        {
        }

        public class Product
        {
            public string title;
            public string priceString;
            public int price;
            public string description;
            public string productId;
        }
    }
}
