/*
 * Starts a finish-transaction call on the native purchase plugin for the transaction id held by
 * the NativePlatformManager singleton. The constructor builds the request DTO, attaches a
 * PaymentFinishResponse wrapping the caller's callbacks, and then calls the plugin at once with
 * ResponsePlugin as the completion callback.
 */
using System;

namespace NativePlatform
{
    public class PaymentFinishRequest : NativePlatformRequestBase<PaymentFinishResponse, PaymentFinishResponse.Dto>
    {
        private Dto _dto;
        
        public override string method { get { return "dummy"; } }

        public PaymentFinishRequest(Action<PaymentFinishResponse.Dto> onSuccess, Action<TalsaRa.ErrorDto> onError) : base() 
        {
            _dto = new Dto();
            _dto.tid = TalsaRa.MonoBehaviourSingleton<NativePlatformManager>.Instance.tid;
            
            response = new PaymentFinishResponse(onSuccess, onError);
            
            RequestPlugin();
        }
        
        private void RequestPlugin() 
        {
            PluginPurchase pluginPurchase = PluginPurchase.instance;
            // With no plugin instance the request returns without calling the plugin, so no
            // completion is ever routed to the response.
            if (pluginPurchase == null) {
                return;
            }
            pluginPurchase.finishTransaction(_dto.tid, ResponsePlugin);
        }

        public class Dto : RequestDtoBase
        {
            public string tid;
        }
    }
}
