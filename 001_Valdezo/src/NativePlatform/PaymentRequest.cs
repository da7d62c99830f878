/*
 * Starts a purchase on the native plugin using the tid, product id and quantity from the caller's
 * DTO. The constructor stores the DTO, attaches a PaymentResponse holding the callbacks, and calls
 * the plugin at once.
 */
using System;

namespace NativePlatform
{
    public class PaymentRequest : NativePlatformRequestBase<PaymentResponse, PaymentResponse.Dto>
    {
        private Dto _dto;
        
        public override string method { get { return "dummy"; } }

        public PaymentRequest(Dto dto, Action<PaymentResponse.Dto> onSuccess, Action<TalsaRa.ErrorDto> onError) : base() 
        {
            _dto = dto;
            
            response = new PaymentResponse(onSuccess, onError);
            
            RequestPlugin();
        }
        
        private void RequestPlugin() 
        {
            PluginPurchase pluginPurchase = PluginPurchase.instance;
            if (pluginPurchase == null) {
                return;
            }
            pluginPurchase.Payment(_dto.tid, _dto.productId, _dto.quantity, ResponsePlugin);
        }

        public class Dto : RequestDtoBase
        {
            public string tid;
            public string productId;
            /// <summary>
            /// Defaults to buying one unit when the caller leaves it unset.
            /// </summary>
            public int quantity = 1;
        }
    }
}
