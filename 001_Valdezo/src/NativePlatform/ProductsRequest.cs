/*
 * Asks the native plugin for details on a list of product ids. The constructor keeps the list,
 * attaches a ProductsResponse holding the callbacks, and calls the plugin at once.
 */
using System;
using System.Collections.Generic;
using JsonFx.Json;

namespace NativePlatform
{
    public class ProductsRequest : NativePlatformRequestBase<ProductsResponse, ProductsResponse.Dto>
    {
        private List<string> _productIdList;
        
        public override string method { get { return "dummy"; } }

        public ProductsRequest(List<string> productIdList, Action<ProductsResponse.Dto> onSuccess, Action<TalsaRa.ErrorDto> onError) : base() 
        {
            _productIdList = productIdList;
            
            response = new ProductsResponse(onSuccess, onError);
            
            RequestPlugin();
        }
        
        private void RequestPlugin() 
        {
            // The ids reach the plugin as one JSON array string. For example, the list a, b
            // becomes ["a","b"].
            string productIdListString = JsonWriter.Serialize(_productIdList);
            PluginPurchase pluginPurchase = PluginPurchase.instance;
            if (pluginPurchase == null) {
                return;
            }
            pluginPurchase.ProductsRequest(productIdListString, ResponsePlugin);
        }

        public class Dto : RequestDtoBase
        {
        }
    }
}
