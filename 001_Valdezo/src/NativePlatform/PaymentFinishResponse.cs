/*
 * Holds the caller's success and error callbacks for a finish-transaction call and, on success,
 * logs the result string of the parsed response data when it is present.
 */
using System;
using UnityEngine;

namespace NativePlatform
{
    public class PaymentFinishResponse : NativePlatformResponseBase<PaymentFinishResponse.Dto>
    {
        public PaymentFinishResponse(Action<PaymentFinishResponse.Dto> onSuccess, Action<TalsaRa.ErrorDto> onError) : base()
        {
            this.onSuccess = onSuccess;
            this.onError = onError;
        }

        protected override void OnSuccess()
        {
            if (data != null) {
                Debug.Log("result:" + data.result);
            }
        }

        public class Dto : ResponseDtoBase
        {
            public string result;
        }
    }
}
