/*
 * Asks the native purchase plugin to recover pending transactions. The constructor creates an
 * empty DTO, attaches a PaymentRecoveryResponse wrapping the callbacks, and calls the plugin at
 * once with ResponsePlugin as completion. Unlike the finish call, the recovery call passes no
 * transaction id.
 */
using System;

namespace NativePlatform
{
    public class PaymentRecoveryRequest : NativePlatformRequestBase<PaymentRecoveryResponse, PaymentRecoveryResponse.Dto>
    {
        private Dto _dto;
        
        public override string method { get { return "dummy"; } }

        public PaymentRecoveryRequest(Action<PaymentRecoveryResponse.Dto> onSuccess, Action<TalsaRa.ErrorDto> onError) : base() 
        {
            _dto = new Dto();
            
            response = new PaymentRecoveryResponse(onSuccess, onError);
            
            RequestPlugin();
        }
        
        private void RequestPlugin() 
        {
            PluginPurchase pluginPurchase = PluginPurchase.instance;
            if (pluginPurchase == null) {
                return;
            }
            pluginPurchase.recoveryTransaction(ResponsePlugin);
        }

        public class Dto : RequestDtoBase
        {
        }
    }
}
