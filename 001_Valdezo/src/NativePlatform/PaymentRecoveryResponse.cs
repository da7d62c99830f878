/*
 * Receives the result of a transaction recovery call and stores the recovered transactions in a
 * static list shared by all instances. OnSuccess deserializes the raw json as an array of Recovery
 * records, logs each tid, and replaces the list with a freshly built one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using JsonFx.Json;

namespace NativePlatform
{
    public class PaymentRecoveryResponse : NativePlatformResponseBase<PaymentRecoveryResponse.Dto>
    {
        private static List<Recovery> _recoveryList;
        public static List<Recovery> recoveryList {
            get {
                return _recoveryList;
            }
            set {
                _recoveryList = value;
            }
        }

        public PaymentRecoveryResponse(Action<PaymentRecoveryResponse.Dto> onSuccess, Action<TalsaRa.ErrorDto> onError) : base()
        {
            this.onSuccess = onSuccess;
            this.onError = onError;
        }

        protected override void OnSuccess()
        {
            Valdezo.Debug.Log.Debug(json);
            Recovery[] recoverys = JsonReader.Deserialize<Recovery[]>(json);
            // When deserialization yields null, the previous list is left unchanged; it stays null
            // if no recovery has succeeded yet.
            if (recoverys != null) {
                Debug.Log(recoverys.Length);
                _recoveryList = new List<Recovery>();
                foreach (Recovery recovery in recoverys) {
                    Debug.Log(recovery.tid);
                    _recoveryList.Add(recovery);
                }
            }
        }

        public class Dto : ResponseDtoBase
        {
        }
        
        /// <summary>
        /// One recovered transaction, with the same fields as PaymentResponse.Dto plus a tid.
        /// </summary>
        public class Recovery
        {
            public string transactionId;
            public string transactionDate;
            public int errorCode;
            public string productId;
            public int quantity;
            public string purchaseData;
            public string signature;
            public string tid;
        }
    }
}
