/*
 * Handles the result of a purchase call. On success it logs every field of the parsed Dto and
 * copies purchaseData and signature onto the NativePlatformManager singleton. Each successful
 * purchase overwrites the values from the previous one, so the singleton holds only the most
 * recent receipt.
 */
using System;
using UnityEngine;

namespace NativePlatform
{
    public class PaymentResponse : NativePlatformResponseBase<PaymentResponse.Dto>
    {
        public PaymentResponse(Action<PaymentResponse.Dto> onSuccess, Action<TalsaRa.ErrorDto> onError) : base()
        {
            this.onSuccess = onSuccess;
            this.onError = onError;
        }

        protected override void OnSuccess()
        {
            if (data != null) {
                Debug.Log("transactionId:" + data.transactionId);
                Debug.Log("transactionDate:" + data.transactionDate);
                Debug.Log("errorCode:" + data.errorCode);
                Debug.Log("productId:" + data.productId);
                Debug.Log("quantity:" + data.quantity);
                Debug.Log("purchaseData:" + data.purchaseData);
                Debug.Log("signature:" + data.signature);

                // Nothing is stored when data is null, which leaves the manager's earlier
                // purchaseData and signature in place.
                TalsaRa.MonoBehaviourSingleton<NativePlatformManager>.Instance.purchaseData = data.purchaseData;
                TalsaRa.MonoBehaviourSingleton<NativePlatformManager>.Instance.signature = data.signature;
            }
        }

        public class Dto : ResponseDtoBase
        {
            public string transactionId;
            public string transactionDate;
            public int errorCode;
            public string productId;
            public int quantity;
            public string purchaseData;
            public string signature;
        }
    }
}
