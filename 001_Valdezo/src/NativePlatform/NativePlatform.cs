/*
 * Runs in-app purchase, purchase recovery, product listing and user account calls through
 * request/response pairs that report back via success and error callbacks. Recovery, ProductsList
 * and Purchase are step chains: each constructor sends the first request, each response handler
 * sends the next one, and a chain runs until it succeeds or reaches an error that is not skipped.
 * State shared between steps lives in the NativePlatformManager singleton and in static lists on
 * the response classes, so two flows running together see each other's values. UserCheckRequest
 * has to succeed before UserGetRequest, and the signature and payment-capability requests go to
 * native plugins.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;
using JsonFx.Json;

using TalsaRa;

namespace NativePlatform
{
    // 以下、踏ん張り処理

    // データ復旧本処理
    public class Recovery
    {
        /// <summary>
        /// Completion callbacks: _onSuccess fires once the recovery list comes back empty, and
        /// _onError fires on the first error that is not skipped, after which no further request is
        /// sent.
        /// </summary>
        System.Action<Recovery> _onSuccess;
        System.Action<ErrorDto> _onError;
        
        /// <summary>
        /// Holds the last error passed to _onError; receipts skipped by
        /// OnErrorForPurchaseGetRequest do not set it, so it stays null on a run that ends in
        /// success.
        /// </summary>
        ErrorDto _error;
        
        PaymentRecoveryRequest _paymentRecoveryRequest;
        
        PaymentRequest _paymentRequest;
        PaymentResponse.Dto _paymentResponseDto;
        /// <summary>
        /// The request fields keep the current request object referenced while its answer is
        /// pending; each Dto field holds the most recent answer for that step.
        /// </summary>
        PurchaseGetRequest _purchaseGetRequest;
        PurchaseGetResponse.Dto _purchaseGetResponseDto;
        PurchaseChargeRequest _purchaseChargeRequest;
        PurchaseChargeResponse.Dto _purchaseChargeResponseDto;
        PaymentFinishRequest _paymentFinishRequest;
        PaymentFinishResponse.Dto _paymentFinishResponseDto;
        
        /// <summary>
        /// Static, so every Recovery instance shares it and each constructor replaces it with an
        /// empty list; it gains one entry, in processing order, for each receipt that reached
        /// PaymentFinishResponse.
        /// </summary>
        static List<PaymentRecoveryResponse.Recovery> _recoveredList;

        /// <summary>
        /// Optional hook run between charge and finish; it receives this instance and
        /// PaymentFinishRequest as a continuation, so the chain only moves on if the hook calls
        /// that continuation.
        /// </summary>
        System.Action<Recovery, System.Action> _actionApplyGame;

        public Recovery (System.Action<Recovery> onSuccess, System.Action<ErrorDto> onError)
        {
            _onSuccess = onSuccess;
            _onError = onError;
            
            // 成功したレシート送信データ（踏ん張り個数分 1...n）
            _recoveredList = new List<PaymentRecoveryResponse.Recovery>();
            
            // 購入処理に何かしたい時
            _actionApplyGame = null;
            
            // The chain starts inside the constructor, so the caller has no separate start call
            // and the callbacks must be passed in here.
            PaymentRecoveryRequest ();
        }
        
        public ErrorDto error { get { return _error; } }
        
        /// <summary>
        /// Returns the static list itself, not a copy, and it is meant to be read after onSuccess;
        /// a newer Recovery clears it.
        /// </summary>
        public static List<PaymentRecoveryResponse.Recovery> recoveredList { get { return _recoveredList; } }
        
        bool PaymentRecoveryRequest ()
        {
            _paymentRecoveryRequest = new PaymentRecoveryRequest (PaymentRecoveryResponse, OnError);
    
            return (_paymentRecoveryRequest != null ? true : false);
        }

        /// <summary>
        /// Loop head: it ignores dto and always works on the first entry of the static
        /// recoveryList, which is why the error handler can re-enter it with an empty Dto after
        /// shortening that list.
        /// </summary>
        void PaymentRecoveryResponse (PaymentRecoveryResponse.Dto dto)
        {
            var recoveryList = NativePlatform.PaymentRecoveryResponse.recoveryList;
            
            // なかったら終了
            if (recoveryList == null || recoveryList.Count == 0)
            {
                // A null or empty list is the only way to success; e.g. with two pending receipts,
                // each is finished, the list is fetched again after each one, and the third fetch
                // comes back empty and lands here.
                RecoveryFinish ();
            }
            else
            {
                // Manager にセット
                NativePlatformManager.Instance.tid = recoveryList[0].tid;
                NativePlatformManager.Instance.productId = recoveryList[0].productId;
                NativePlatformManager.Instance.purchaseData = recoveryList[0].purchaseData;
                NativePlatformManager.Instance.signature = recoveryList[0].signature;
                
                // The head entry was copied into the manager above because the request
                // constructors in this class take only callbacks; the Purchase flow writes the
                // same manager fields, so the two should not run at once.
                PurchaseGetRequest ();
            }
        }
    
        bool PurchaseGetRequest ()
        {
            // A dedicated error handler is used so that receipt-rejection codes skip this entry
            // instead of ending the whole recovery.
            _purchaseGetRequest = new PurchaseGetRequest (PurchaseGetResponse, OnErrorForPurchaseGetRequest);
            
            // With no response object the method returns false without connecting and without
            // calling either callback.
            if (_purchaseGetRequest.response == null)
            {
                return false;
            }
            var connection = NativePlatformManager.Instance.Request<PurchaseGetRequest, PurchaseGetResponse, PurchaseGetResponse.Dto>(_purchaseGetRequest);
            NativePlatformManager.Instance.Connect(connection);
            
            return true;
        }
    
        void PurchaseGetResponse (PurchaseGetResponse.Dto dto)
        {
            _purchaseGetResponseDto = dto;
            
            // The status decides how many steps remain: initiated charges, runs the hook and
            // finishes; charged skips the charge; refunded skips both the charge and the hook and
            // only finishes, so a refunded entry is still closed and added to recoveredList.
            switch (dto.status)
            {
            case "initiated": // 購入開始
                PurchaseChargeRequest ();
                break;
            case "charged": // 支払完了
                ActionApplyGame ();
                break;
            case "refunded": // 払い戻し
                PaymentFinishRequest ();
                break;
            // An unknown status is handled like initiated, so the charge is requested again.
            default: // 予期しないレスポンス（とりあえず決済は継続しておく）
                PurchaseChargeRequest ();
                break;
            }
        }
        
        bool PurchaseChargeRequest ()
        {
            _purchaseChargeRequest = new PurchaseChargeRequest (PurchaseChargeResponse, OnError);
            
            if (_purchaseChargeRequest.response == null)
            {
                return false;
            }
            var connection = NativePlatformManager.Instance.Request<PurchaseChargeRequest, PurchaseChargeResponse, PurchaseChargeResponse.Dto>(_purchaseChargeRequest);
            NativePlatformManager.Instance.Connect(connection);
            
            return true;
        }
        
        /// <summary>
        /// The charge answer is not examined; any Dto moves the chain on to the hook or to finish,
        /// and only an error through OnError stops it.
        /// </summary>
        void PurchaseChargeResponse (PurchaseChargeResponse.Dto dto)
        {
            _purchaseChargeResponseDto = dto;
            
            ActionApplyGame ();
        }
    
        /// <summary>
        /// Shared by the charged status and the charge response, so both paths pass through the
        /// same optional hook before finishing.
        /// </summary>
        void ActionApplyGame ()
        {
            if (_actionApplyGame != null)
            {
                _actionApplyGame (this, PaymentFinishRequest);
            }
            else
            {
                PaymentFinishRequest ();
            }
        }
        
        /// <summary>
        /// Creating the finish request is all this step does; its answer goes to
        /// PaymentFinishResponse, which records the entry and restarts the loop.
        /// </summary>
        void PaymentFinishRequest ()
        {
            _paymentFinishRequest = new PaymentFinishRequest (PaymentFinishResponse, OnError);
        }
        
        void PaymentFinishResponse (PaymentFinishResponse.Dto dto)
        {
            // Instead of moving an index forward, the head entry is added to recoveredList and the
            // whole recovery query is sent again; the loop ends only when the server returns an
            // empty list.
            _paymentFinishResponseDto = dto;
            
            // サーバー領収成功一覧に加える
            _recoveredList.Add(NativePlatform.PaymentRecoveryResponse.recoveryList[0]);

            // 成功したので、もう一度もう一度
            PaymentRecoveryRequest ();
        }

        /// <summary>
        /// The instance is passed rather than a Dto; the receiver reads error and the static
        /// recoveredList from it.
        /// </summary>
        void RecoveryFinish ()
        {
            // 成功（一応 Dto は渡さない）
            if (_onSuccess != null)
            {
                _onSuccess (this);
            }
        }

        /// <summary>
        /// Ends the chain: the error is logged to both outputs, stored in _error and reported, and
        /// no further request is sent from here.
        /// </summary>
        void OnError (ErrorDto dto)
        {
            Debug.Log("Recovery OnError. code:" + dto.code + " message:" + dto.message + " detail:" + dto.detail);
            Dbg.Info("Recovery OnError. code:" + dto.code + " message:" + dto.message + " detail:" + dto.detail);

            _error = dto;
            
            // 失敗
            if (_onError != null)
            {
                _onError (dto);
            }
        }

        // 常にエラーが返ってくる（オフラインの場合がありえる）ので除外してみる
        void OnErrorForPurchaseGetRequest (ErrorDto dto)
        {
            // Unlike OnError, this handler decides by error code whether the current receipt is
            // skipped and the loop goes on, or the recovery ends.
            Debug.Log (dto);

            // 成功扱いでいいエラーもあるので除外しておく
            switch (dto.code)
            {
            // 未消化レシートかもしれないのでスキップする
            case "purchase.unmatchedProduct":
            case "purchase.invalidReceipt":
            case "purchase.duplicateReceipt":
            case "purchase.invalidPurchaseData":
            case "purchase.invalidSignature":
            case "purchase.unvelifiableSignature":
            case "purchase.unmatchedDeveloperPayload":
            case "purchase.duplicateOrderId":
            case "purchase.unmatchedAmount":
            case "purchase.userDiffer":
                // These codes drop the head entry without finishing it; e.g. a list [A, B] where A
                // fails with purchase.duplicateReceipt becomes [B] and B is handled next, and A is
                // never added to recoveredList.
                var recoveryList = NativePlatform.PaymentRecoveryResponse.recoveryList;
                if (recoveryList == null || recoveryList.Count == 0)
                {
                    // 以下問題ないのでデータ登録する
                    RecoveryFinish ();
                }
                else
                {
                    // ここまできたら確認（初回以外の時はリストから外しておく）
                    recoveryList.RemoveAt (0);
                    // The shortened list is written back before re-entering
                    // PaymentRecoveryResponse, because that method reads its head entry from this
                    // static and ignores the empty Dto it is given.
                    NativePlatform.PaymentRecoveryResponse.recoveryList = recoveryList;

                    PaymentRecoveryResponse (new PaymentRecoveryResponse.Dto());
                }
                break;

            // 以下リトライはするもの（一応 dto を渡しておく）
            case "api.expired":
            case "purchase.timeout":
            case "purchase.internalServerError":
            case "purchase.maintenance":
                // The retry group and the default branch do the same thing: store the error,
                // report it and stop; any retry has to be started by the onError receiver.
                _error = dto;
                
                // 失敗
                if (_onError != null)
                {
                    _onError (dto);
                }
                break;
            // Every code not listed above also ends the recovery, with the error stored and
            // reported.
            default:
                _error = dto;
                
                // 失敗
                if (_onError != null)
                {
                    _onError (dto);
                }
                break;
            }
        }
    }

    // ユーザー確認
    public class UserCheckRequest : NativePlatformRequestBase<UserCheckResponse, UserCheckResponse.Dto>
    {
        /// <summary>
        /// Creates its response pair and passes itself to the manager's Request while being
        /// constructed; the value Request returns is not used here.
        /// </summary>
        public UserCheckRequest(System.Action<UserCheckResponse.Dto> onSuccess, System.Action<ErrorDto> onError)
        {
            response = new UserCheckResponse(onSuccess, onError);
            
            NativePlatformManager.Instance.Request<UserCheckRequest, UserCheckResponse, UserCheckResponse.Dto>(this);
        }

        /// <summary>
        /// user.check, user.get and user.update override path to the internal endpoint and sign
        /// with the internal signature; requests that do not override path use the base default.
        /// </summary>
        public override string path
        {
            get { return "/internal"; }
        }

        public override string method
        {
            get { return "user.check"; }
        }

        public override RequestDtoBase GenerateDataParameter()
        {
            UserCheckRequest.Dto dto = new UserCheckRequest.Dto();
            
            // The user token has to be in the manager before this request is built; the user_id in
            // the answer is then stored back by UserCheckResponse.
            dto.user.token = NativePlatformManager.Instance.user_token;
            
            return dto;
        }
        
        public override string CreateSignature(string body)
        {
            return CreateInternalSignature (body);
        }

        public class Dto: RequestDtoBase
        {
            public _user user = new _user();

            public Dto ()
            {
            }

            public class _user
            {
                public string token;

                public _user ()
                {
                }
            }
        }
    }

    // ユーザー確認
    public class UserCheckResponse : NativePlatformResponseBase<UserCheckResponse.Dto>
    {
        public UserCheckResponse(System.Action<UserCheckResponse.Dto> onSuccess, System.Action<ErrorDto> onError)
        {
            this.onSuccess = onSuccess;
            this.onError = onError;
        }
        
        /// <summary>
        /// Stores user_id in the manager, and UserGetRequest sends that value as uid, so user.check
        /// has to succeed before user.get.
        /// </summary>
        protected override void OnSuccess()
        {
            if (data != null)
            {
                NativePlatformManager.Instance.user_id = data.user_id;
            }
        }

        public class Dto: ResponseDtoBase
        {
            public string user_id;
            public string birthday;
            public string gender;
            public string locale;
            public string name;

            public Dto ()
            {
            }
        }
    }

    // 課金開始要求
    public class PurchaseRegisterRequest: NativePlatformRequestBase<PurchaseRegisterResponse, PurchaseRegisterResponse.Dto>
    {
        /// <summary>
        /// Dto built by the caller; GenerateDataParameter fills in its token and returns this same
        /// object, so the caller's instance is changed.
        /// </summary>
        private PurchaseRegisterRequest.Dto _dto;
        
        public PurchaseRegisterRequest(PurchaseRegisterRequest.Dto dto, System.Action<PurchaseRegisterResponse.Dto> onSuccess, System.Action<ErrorDto> onError)
        {
            _dto = dto;
            response = new PurchaseRegisterResponse(onSuccess, onError);
            // The constructor already passes this request to the manager's Request;
            // Purchase.PurchaseRegisterRequest then calls Request again and connects.
            NativePlatformManager.Instance.Request<PurchaseRegisterRequest, PurchaseRegisterResponse, PurchaseRegisterResponse.Dto>(this);
        }
        
        public override string method
        {
            get { return "purchase.googlePlay.register"; }
        }

        public override RequestDtoBase GenerateDataParameter()
        {
            PurchaseRegisterRequest.Dto dto = _dto;
            
            // The token comes from the manager, and productId is written to the manager while the
            // body is built, before any server answer, so it changes each time the parameters are
            // generated.
            dto.user.token = NativePlatformManager.Instance.user_token;
            
            // Manager にセット
            NativePlatformManager.Instance.productId = dto.purchase.productId;
            
            return dto;
        }

        public class Dto: RequestDtoBase
        {
            public _user user = new _user();
            public _purchase purchase = new _purchase();

            public Dto ()
            {
            }

            public class _user
            {
                public string token;

                public _user ()
                {
                }
            }

            public class _purchase
            {
                public string productId;
                public string description;

                public _purchase ()
                {
                }
            }
        }
    }

    // 課金開始要求
    public class PurchaseRegisterResponse : NativePlatformResponseBase<PurchaseRegisterResponse.Dto>
    {
        public PurchaseRegisterResponse(System.Action<PurchaseRegisterResponse.Dto> onSuccess, System.Action<ErrorDto> onError)
        {
            this.onSuccess = onSuccess;
            this.onError = onError;
        }
        protected override void OnSuccess()
        {
            if (data != null)
            {
                // The tid identifies the transaction for the later purchase steps; Purchase also
                // copies it from this Dto into its own _tid.
                Debug.Log ("tid:" + data.tid);
                
                // Manager にセット
                NativePlatformManager.Instance.tid = data.tid;
            }
        }

        public class Dto: ResponseDtoBase
        {
            public string tid;

            public Dto ()
            {
            }
        }
    }

    // 商品リスト
    public class ProductsList
    {
        /// <summary>
        /// Callbacks for the two-request fetch; _onSuccess fires only after both requests have been
        /// answered.
        /// </summary>
        System.Action<ProductsList> _onSuccess;
        System.Action<ErrorDto> _onError;
        
        ErrorDto _error;
        
        ProductsListRequest _productsListRequest;

        /// <summary>
        /// Static, and replaced by a new list on each successful fetch, so GetProductIdList on any
        /// instance returns the IDs from the latest fetch.
        /// </summary>
        static List<string> _productIdList = new List<string>();

        /// <summary>
        /// All products the server lists, keyed by product ID, taken from the static
        /// ProductsListResponse.productList.
        /// </summary>
        Dictionary<string, ProductsListResponse.Product> _productListAll;

        ProductsRequest _productsRequest;

        /// <summary>
        /// Products returned for the requested IDs; GetProduct succeeds only for an ID found here
        /// and in _productListAll.
        /// </summary>
        List<ProductsResponse.Product> _productListAvailable;

        public ProductsList (System.Action<ProductsList> onSuccess, System.Action<ErrorDto> onError)
        {
            _onSuccess = onSuccess;
            _onError = onError;
            
            ProductsListRequest ();
        }
        
        public ErrorDto error { get { return _error; } }
        
        bool ProductsListRequest ()
        {
            Debug.Log ("ProductsListRequest");
            _productsListRequest = new ProductsListRequest (ProductsListResponse, OnError);
            
            if (_productsListRequest.response == null)
            {
                return false;
            }
            
            var connection = NativePlatformManager.Instance.Request<ProductsListRequest, ProductsListResponse, ProductsListResponse.Dto>(_productsListRequest);
            NativePlatformManager.Instance.Connect(connection);

            return true;
        }
        
        /// <summary>
        /// Step one of two: the keys of the server's product dictionary become the ID list for
        /// ProductsRequest, and the final order comes from the second answer, not from the
        /// dictionary.
        /// </summary>
        void ProductsListResponse (ProductsListResponse.Dto dto)
        {
            Debug.Log ("ProductsListResponse");

            _productListAll = NativePlatform.ProductsListResponse.productList;
            
            List<string> productIdList = new List<string>();
            // When no dictionary is present, the second request is still sent, with an empty ID
            // list.
            if (_productListAll != null)
            {
                foreach(var product in _productListAll)
                {
                    // 並びかえるのでとりあえず
                    productIdList.Add (product.Key);
                }
            }
            
            ProductGetRequest (productIdList);
        }
        
        bool ProductGetRequest (List<string> productIdList)
        {
            Debug.Log ("ProductGetRequest");
            
            _productsRequest = new ProductsRequest (productIdList, ProductGetResponse, OnError);
            
            return true;
        }

        void ProductGetResponse (ProductsResponse.Dto dto)
        {
            Debug.Log ("ProductGetResponse");
            
            // The result is read from the static ProductsResponse.productList rather than from the
            // Dto.
            _productListAvailable = ProductsResponse.productList;
            
            // A new list object replaces the static one, so a list obtained earlier from
            // GetProductIdList keeps its old IDs.
            _productIdList = new List<string>();
            
            if (_productListAvailable != null)
            {
                foreach(var product in _productListAvailable)
                {
                    _productIdList.Add (product.productId);
                }
            }
            
            // ここだけ成功する（set で）
            if (_onSuccess != null)
            {
                // Success is reported only here, after both requests; a failure in either one goes
                // to OnError instead.
                _onSuccess (this);
            }
        }

        void OnError (ErrorDto dto)
        {
            Debug.Log (dto);

            _error = dto;
            
            // 失敗
            if (_onError != null)
            {
                _onError (dto);
            }
        }
        
        public List<string> GetProductIdList ()
        {
            // Returns the static list itself, so changes made by a caller are seen by every
            // ProductsList until the next fetch replaces it.
            return _productIdList;    
        }

        /// <summary>
        /// Returns true only when productId is found both in the available list, giving product2,
        /// and in the full dictionary, giving product1. Both out values start as null, but a false
        /// result can still leave product2 set: e.g. an ID present in the available list but
        /// missing from the dictionary assigns product2 and then fails the second check. Callers
        /// should rely on the return value.
        /// </summary>
        public bool GetProduct (string productId, out ProductsListResponse.Product product1, out ProductsResponse.Product product2)
        {
            product1 = null;
            product2 = null;
            
            if (string.IsNullOrEmpty (productId) == true)
            {
                return false;
            }
            
            // Linear scan in which the first non-null entry with a matching productId wins.
            if (_productListAvailable != null)
            {
                foreach (var product in _productListAvailable)
                {
                    if (product == null)
                    {
                        // 次
                        continue;
                    }

                    if (product.productId != productId)
                    {
                        // 次
                        continue;
                    }

                    product2 = product;
                    break;
                }
            }
            
            // サーバーから取得に失敗してる場合、失敗
            if (product2 == null)
            {
                return false;
            }
            
            if (_productListAll != null)
            {
                // The dictionary is scanned by key instead of looked up; an entry whose value is
                // null is skipped even when its key matches.
                foreach (var pair in _productListAll)
                {
                    if (pair.Key == null)
                    {
                        // 次
                        continue;
                    }
                    
                    if (pair.Value == null)
                    {
                        // 次
                        continue;
                    }
                    
                    if (pair.Key != productId)
                    {
                        // 次
                        continue;
                    }

                    product1 = pair.Value;
                    break;
                }
            }
            
            // サーバーから取得に失敗してる場合、失敗
            if (product1 == null)
            {
                return false;
            }
            
            return true;
        }
    }

    /// <summary>
    /// Buys one unit of a product through register, payment, purchase get, charge, the optional
    /// hook and finish, then calls onSuccess; each response handler sends the next request, and the
    /// first error reported to OnError stops the chain.
    /// </summary>
    public class Purchase
    {
        System.Action<Purchase> _onSuccess;
        System.Action<ErrorDto> _onError;
        
        ErrorDto _error;
        
        PurchaseRegisterRequest _purchaseRegisterRequest;
        PurchaseRegisterResponse.Dto _purchaseRegisterResponseDto;
        
        PaymentRequest _paymentRequest;
        PaymentResponse.Dto _paymentResponseDto;
        PurchaseGetRequest _purchaseGetRequest;
        PurchaseGetResponse.Dto _purchaseGetResponseDto;
        PurchaseChargeRequest _purchaseChargeRequest;
        PurchaseChargeResponse.Dto _purchaseChargeResponseDto;
        PaymentFinishRequest _paymentFinishRequest;
        PaymentFinishResponse.Dto _paymentFinishResponseDto;
        
        /// <summary>
        /// _tid stays null until the register answer arrives, and the public tid property returns
        /// it as it is.
        /// </summary>
        string _tid, _productId, _description;
        int _quantity;
        
        System.Action<Purchase, System.Action> _actionApplyGame;

        public Purchase (string productId, string description, System.Action<Purchase> onSuccess, System.Action<ErrorDto> onError)
        {
            _productId = productId;
            _description = description;
            
            // Fixed at one in this class and sent as the quantity in PaymentRequest.
            _quantity = 1;
            
            _onSuccess = onSuccess;
            _onError = onError;
            
            // 購入処理に何かしたい時
            _actionApplyGame = null;
            
            PurchaseRegisterRequest ();
        }
        
        public string tid { get { return _tid; } }
        public ErrorDto error { get { return _error; } }
        
        bool PurchaseRegisterRequest ()
        {
            Debug.Log ("PurchaseRegisterRequest");
            var dto = new PurchaseRegisterRequest.Dto ();
            dto.purchase.productId = _productId;
            dto.purchase.description = _description;
            
            // The request constructor already passes itself to the manager's Request, and this
            // method calls Request again and connects.
            _purchaseRegisterRequest = new PurchaseRegisterRequest (dto, PurchaseRegisterResponse, OnError);
            
            if (_purchaseRegisterRequest.response == null)
            {
                return false;
            }
            
            var connection = NativePlatformManager.Instance.Request<PurchaseRegisterRequest, PurchaseRegisterResponse, PurchaseRegisterResponse.Dto>(_purchaseRegisterRequest);
            NativePlatformManager.Instance.Connect(connection);
            
            return true;
        }
        
        void PurchaseRegisterResponse (PurchaseRegisterResponse.Dto dto)
        {
            Debug.Log ("PurchaseRegisterResponse");
            _purchaseRegisterResponseDto = dto;
            // The tid is kept here to send in PaymentRequest; PurchaseRegisterResponse.OnSuccess
            // also writes it to the manager.
            _tid = _purchaseRegisterResponseDto.tid;
            
            PaymentRequest ();
        }
    
        bool PaymentRequest ()
        {
            Debug.Log ("PaymentRequest");
            
            // The payment carries the transaction from the register step together with the product
            // and the quantity.
            var dto = new PaymentRequest.Dto ();
            dto.tid = _tid;
            dto.productId = _productId;
            dto.quantity = _quantity;
            
            _paymentRequest = new PaymentRequest (dto, PaymentResponse, OnError);
            
            return (_paymentRequest != null ? true : false);
        }
        
        void PaymentResponse (PaymentResponse.Dto dto)
        {
            Debug.Log ("PaymentResponse");
            _paymentResponseDto = dto;
            
            PurchaseGetRequest ();
        }
        
        bool PurchaseGetRequest ()
        {
            Debug.Log ("PurchaseGetRequest");
            _purchaseGetRequest = new PurchaseGetRequest (PurchaseGetResponse, OnError);
            
            if (_purchaseGetRequest.response == null)
            {
                return false;
            }
            var connection = NativePlatformManager.Instance.Request<PurchaseGetRequest, PurchaseGetResponse, PurchaseGetResponse.Dto>(_purchaseGetRequest);
            NativePlatformManager.Instance.Connect(connection);
            
            return true;
        }
        
        void PurchaseGetResponse (PurchaseGetResponse.Dto dto)
        {
            Debug.Log ("PurchaseGetResponse");
            _purchaseGetResponseDto = dto;
            
            // Unlike Recovery, the purchase status is not checked here, so the charge is always
            // requested next.
            PurchaseChargeRequest ();
        }
        
        bool PurchaseChargeRequest ()
        {
            Debug.Log ("PurchaseChargeRequest");
            _purchaseChargeRequest = new PurchaseChargeRequest (PurchaseChargeResponse, OnError);
            
            if (_purchaseChargeRequest.response == null)
            {
                return false;
            }
            var connection = NativePlatformManager.Instance.Request<PurchaseChargeRequest, PurchaseChargeResponse, PurchaseChargeResponse.Dto>(_purchaseChargeRequest);
            NativePlatformManager.Instance.Connect(connection);
            
            return true;
        }
        
        void PurchaseChargeResponse (PurchaseChargeResponse.Dto dto)
        {
            Debug.Log ("PurchaseChargeResponse");
            _purchaseChargeResponseDto = dto;
            // If a hook is set it receives PaymentFinishRequest as a continuation, and the
            // purchase only finishes when the hook calls it.
            if (_actionApplyGame != null)
            {
                _actionApplyGame (this, PaymentFinishRequest);
            }
            else
            {
                PaymentFinishRequest ();
            }
        }

        void PaymentFinishRequest ()
        {
            Debug.Log ("PaymentFinishRequest");
            var dto = new PaymentFinishRequest.Dto ();
            dto.tid = _tid;
            
            _paymentFinishRequest = new PaymentFinishRequest (PaymentFinishResponse, OnError);
        }
        
        void PaymentFinishResponse (PaymentFinishResponse.Dto dto)
        {
            _paymentFinishResponseDto = dto;
            
            PurchaseFinish ();
        }

        void PurchaseFinish ()
        {
            // 成功（一応 Dto は渡さない）
            if (_onSuccess != null)
            {
                _onSuccess (this);
            }
        }

        /// <summary>
        /// Every step shares this one handler, so there is no skip list as in Recovery, and any
        /// error, including receipt rejections from the purchase get step, ends the purchase.
        /// </summary>
        void OnError (ErrorDto dto)
        {
            _error = dto;
            
            // 失敗
            if (_onError != null)
            {
                _onError (dto);
            }
        }
    }

    // ユーザー取得
    public class UserGetRequest: NativePlatformRequestBase<UserGetResponse, UserGetResponse.Dto>
    {
        public UserGetRequest(System.Action<UserGetResponse.Dto> onSuccess, System.Action<ErrorDto> onError)
        {
            response = new UserGetResponse(onSuccess, onError);
            
            NativePlatformManager.Instance.Request<UserGetRequest, UserGetResponse, UserGetResponse.Dto>(this);
        }

        public override string path
        {
            get { return "/internal"; }
        }

        public override string method
        {
            get { return "user.get"; }
        }

        public override RequestDtoBase GenerateDataParameter()
        {
            UserGetRequest.Dto dto = new UserGetRequest.Dto();
            
            // Sends the user_id stored by UserCheckResponse; if user.check has not succeeded,
            // whatever the manager holds is sent.
            dto.user.uid = NativePlatformManager.Instance.user_id;
            
            return dto;
        }
        
        public override string CreateSignature(string body)
        {
            return CreateInternalSignature (body);
        }

        public class Dto: RequestDtoBase
        {
            public _user user = new _user();

            public Dto ()
            {
            }

            public class _user
            {
                public string uid;

                public _user ()
                {
                }
            }
        }
    }

    // ユーザー取得
    public class UserGetResponse : NativePlatformResponseBase<UserGetResponse.Dto>
    {
        public UserGetResponse(System.Action<UserGetResponse.Dto> onSuccess, System.Action<ErrorDto> onError)
        {
            this.onSuccess = onSuccess;
            this.onError = onError;
        }
        
        /// <summary>
        /// Unlike the user.check response, this one does not copy anything from the data into the
        /// manager.
        /// </summary>
        protected override void OnSuccess()
        {
            if (data != null)
            {
                
            }
        }

        public class Dto: ResponseDtoBase
        {
            public string user_id;
            public string name;
            public string birthday;
            public string gender;
            public string locale;

            public Dto ()
            {
            }
        }
    }

    // ユーザー更新
    public class UserUpdateRequest: NativePlatformRequestBase<UserUpdateResponse, UserUpdateResponse.Dto>
    {
        public UserUpdateRequest(System.Action<UserUpdateResponse.Dto> onSuccess, System.Action<ErrorDto> onError)
        {
            response = new UserUpdateResponse(onSuccess, onError);
            
            NativePlatformManager.Instance.Request<UserUpdateRequest, UserUpdateResponse, UserUpdateResponse.Dto>(this);
        }

        public override string path
        {
            get { return "/internal"; }
        }

        public override string method
        {
            get { return "user.update"; }
        }

        public override RequestDtoBase GenerateDataParameter()
        {
            UserUpdateRequest.Dto dto = new UserUpdateRequest.Dto();
            
            dto.user.token = NativePlatformManager.Instance.user_token;
            // Apart from the token, every field is a fixed literal, so each call sends the same
            // profile whatever the caller wants.
            dto.user.name = "NativeCore test";
            dto.user.gender = "male";
            dto.user.birthday = "1534-06-23";
            dto.user.locale = "JP";
            
            return dto;
        }
        
        public override string CreateSignature(string body)
        {
            return CreateInternalSignature (body);
        }

        public class Dto: RequestDtoBase
        {
            public _user user = new _user();

            public Dto ()
            {
            }

            public class _user
            {
                public string token;
                public string name;
                public string gender;
                public string birthday;
                public string locale;

                public _user ()
                {
                }
            }
        }
    }

    // ユーザー更新
    public class UserUpdateResponse : NativePlatformResponseBase<UserUpdateResponse.Dto>
    {
        public UserUpdateResponse(System.Action<UserUpdateResponse.Dto> onSuccess, System.Action<ErrorDto> onError)
        {
            this.onSuccess = onSuccess;
            this.onError = onError;
        }
        
        protected override void OnSuccess()
        {
            if (data != null)
            {
            }
        }

        public class Dto: ResponseDtoBase
        {
            public string name;
            public string gender;
            public string birthday;
            public string locale;

            public Dto ()
            {
            }
        }
    }

    // ユーザー確認
    public class UserSignatureRequest : NativePlatformRequestBase<UserSignatureResponse, UserSignatureResponse.Dto>
    {
        /// <summary>
        /// No server request is built here; the constructor asks the game-services plugin for a
        /// signature, and the plugin answers through the inherited ResponsePlugin.
        /// </summary>
        public UserSignatureRequest(System.Action<UserSignatureResponse.Dto> onSuccess, System.Action<ErrorDto> onError)
        {
            Debug.Log ("UserSignatureRequest start");

            response = new UserSignatureResponse(onSuccess, onError);
            
            RequestPlugin ();
        }
    
        public override string method
        {
            get { return "dummy"; }
        }

        bool RequestPlugin ()
        {
            Debug.Log ("RequestPlugin start");

            PluginGameKit plugin = PluginGameKit.instance;
            // When there is no plugin instance the method returns false and neither callback is
            // called; the constructor does not check the result.
            if (plugin == null)
            {
                Debug.Log ("plugin null");

                return false;
            }
            
            Debug.Log ("plugin.UserSignatureRequest call!!");

            plugin.UserSignatureRequest (ResponsePlugin);
            
            return true;
        }
        
        public class Dto: RequestDtoBase
        {
            public Dto ()
            {
            }
        }
    }

    // ユーザー確認
    public class UserSignatureResponse : NativePlatformResponseBase<UserSignatureResponse.Dto>
    {
        public UserSignatureResponse(System.Action<UserSignatureResponse.Dto> onSuccess, System.Action<ErrorDto> onError)
        {
            Debug.Log ("UserSignatureResponse start");

            this.onSuccess = onSuccess;
            this.onError = onError;
        }
        
        protected override void OnSuccess()
        {
            Debug.Log ("UserSignatureResponse.OnSuccess");

            Debug.Log(json);
            // The raw json is deserialized with JsonFx into a new signature object that replaces
            // the default instance in the Dto; data is used here without a null check, unlike the
            // other responses.
            data.userSignature = JsonReader.Deserialize<NativePlatformManager.GameCenterUserSignature>(json);
            
            Debug.Log ("gameCenter playerId:" + data.userSignature.playerId);
            Debug.Log ("gameCenter timestamp:" + data.userSignature.timestamp);
            Debug.Log ("gameCenter signature:" + data.userSignature.signature);
            Debug.Log ("gameCenter salt:" + data.userSignature.salt);
            Debug.Log ("gameCenter publicKeyUrl:" + data.userSignature.publicKeyUrl);
        }
        
        public class Dto: ResponseDtoBase
        {
            public NativePlatformManager.GameCenterUserSignature userSignature = new NativePlatformManager.GameCenterUserSignature();
            
            public Dto ()
            {
            }
        }
    }

    // 決済操作可能判定リクエスト
    public class CanMakePaymentsRequest : NativePlatformRequestBase<CanMakePaymentsResponse, CanMakePaymentsResponse.Dto>
    {
        public CanMakePaymentsRequest(System.Action<CanMakePaymentsResponse.Dto> onSuccess, System.Action<ErrorDto> onError)
        {
            response = new CanMakePaymentsResponse(onSuccess, onError);
            
            RequestPlugin ();
        }
    
        public override string method
        {
            get { return "dummy"; }
        }

        bool RequestPlugin ()
        {
            PluginPurchase plugin = PluginPurchase.instance;
            if (plugin == null)
            {
                return false;
            }
            
            // The plugin answers through the inherited ResponsePlugin, and that answer reaches
            // CanMakePaymentsResponse.
            plugin.canMakePayments (ResponsePlugin);
            
            return true;
        }
        
        public class Dto: RequestDtoBase
        {
            public Dto ()
            {
            }
        }
    }

    // 決済操作可能判定リクエスト
    public class CanMakePaymentsResponse : NativePlatformResponseBase<CanMakePaymentsResponse.Dto>
    {
        public CanMakePaymentsResponse(System.Action<CanMakePaymentsResponse.Dto> onSuccess, System.Action<ErrorDto> onError)
        {
            this.onSuccess = onSuccess;
            this.onError = onError;
        }
        
        protected override void OnSuccess()
        {
            if (data != null)
            {
                // Copies the plugin's answer into the manager so that other code can read the flag
                // without keeping this Dto.
                NativePlatformManager.Instance.canMakePayments = data.canMakePayments;
            }
        }

        public class Dto: ResponseDtoBase
        {
            public bool canMakePayments;
            
            public Dto ()
            {
            }
        }
    }
}
