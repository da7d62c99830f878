/*
 * Request and response pairs for three billing calls on the native platform: the product
 * catalogue, the state of one purchase, and its charge. Each request creates its response from the
 * caller's callbacks in its constructor and names its JSON-RPC method. The manager's connection
 * reads the parameters from NativePlatformManager.Instance only when it sends the call, so
 * user_token, tid, purchaseData and signature must be set by then. The catalogue response also
 * keeps the products in a static dictionary that other code can read after a success.
 */
using System;
using System.Collections.Generic;
using TalsaRa;

namespace NativePlatform
{
    /// <summary>
    /// The products the platform sells, the state of a purchase on the platform and its charge; the
    /// platform tells whether it is paid.
    /// </summary>
    public class ProductsListRequest : NativePlatformRequestBase<ProductsListResponse, ProductsListResponse.Dto>
    {
        public ProductsListRequest(Action<ProductsListResponse.Dto> onSuccess, Action<ErrorDto> onError)
        {
            // The response made here holds the callbacks, and the connection later hands it either
            // the result or the error.
            response = new ProductsListResponse(onSuccess, onError);
        }

        public override string method
        {
            get { return "purchase.googlePlay.products"; }
        }

        public override RequestDtoBase GenerateDataParameter()
        {
            // Only the user token is sent, set on the user object of UserCheckRequest.Dto.
            UserCheckRequest.Dto dto = new UserCheckRequest.Dto();
            dto.user.token = NativePlatformManager.Instance.user_token;
            return dto;
        }
    }

    public class ProductsListResponse : NativePlatformResponseBase<ProductsListResponse.Dto>
    {
        /// <summary>
        /// The last catalogue fetched, by product id.
        /// </summary>
        private static Dictionary<string, Product> _productList;
        /// <summary>
        /// This is null until the first catalogue succeeds. Each success swaps in a new dictionary
        /// instead of changing the old one, so a reference taken earlier keeps the older catalogue.
        /// </summary>
        public static Dictionary<string, Product> productList { get { return _productList; } }

        public ProductsListResponse(Action<Dto> onSuccess, Action<ErrorDto> onError) : base(onSuccess, onError)
        {
        }

        /// <summary>
        /// Succeed runs this before the caller's onSuccess, so the callback already sees the new
        /// catalogue. A result that did not parse leaves products null and gives an empty
        /// dictionary. When two products share a productId, the later one wins: [A at 100, A at
        /// 120] maps A to the 120 entry.
        /// </summary>
        protected override void OnSuccess()
        {
            _productList = new Dictionary<string, Product>();
            if (data.products != null)
            {
                foreach (Product product in data.products)
                {
                    _productList[product.productId] = product;
                }
            }
        }

        public class Dto : ResponseDtoBase
        {
            public Product[] products;
        }

        public class Product
        {
            public string productId;
            public string name;
            public string description;
            public int price;
        }
    }

    public class PurchaseGetRequest : NativePlatformRequestBase<PurchaseGetResponse, PurchaseGetResponse.Dto>
    {
        public PurchaseGetRequest(Action<PurchaseGetResponse.Dto> onSuccess, Action<ErrorDto> onError)
        {
            response = new PurchaseGetResponse(onSuccess, onError);
        }

        public override string method
        {
            get { return "purchase.googlePlay.get"; }
        }

        public override RequestDtoBase GenerateDataParameter()
        {
            Dto dto = new Dto();
            // tid is read from the manager when the call is sent, so the purchase in progress must
            // be recorded there first.
            dto.user.token = NativePlatformManager.Instance.user_token;
            dto.purchase.tid = NativePlatformManager.Instance.tid;
            return dto;
        }

        public class Dto : RequestDtoBase
        {
            /// <summary>
            /// Both parts are created along with the Dto, so GenerateDataParameter can set their
            /// fields directly.
            /// </summary>
            public _user user = new _user();
            public _purchase purchase = new _purchase();

            public class _user
            {
                public string token;
            }

            public class _purchase
            {
                public string tid;
            }
        }
    }

    public class PurchaseGetResponse : NativePlatformResponseBase<PurchaseGetResponse.Dto>
    {
        public PurchaseGetResponse(Action<Dto> onSuccess, Action<ErrorDto> onError) : base(onSuccess, onError)
        {
        }

        public class Dto : ResponseDtoBase
        {
            /// <summary>
            /// These fields stay null when the result lacks them or fails to parse, because Succeed
            /// then passes a blank Dto.
            /// </summary>
            public string tid;
            public string productId;
            public string status;
        }
    }

    public class PurchaseChargeRequest : NativePlatformRequestBase<PurchaseChargeResponse, PurchaseChargeResponse.Dto>
    {
        public PurchaseChargeRequest(Action<PurchaseChargeResponse.Dto> onSuccess, Action<ErrorDto> onError)
        {
            response = new PurchaseChargeResponse(onSuccess, onError);
        }

        public override string method
        {
            get { return "purchase.googlePlay.charge"; }
        }

        public override RequestDtoBase GenerateDataParameter()
        {
            Dto dto = new Dto();
            dto.user.token = NativePlatformManager.Instance.user_token;
            dto.purchase.tid = NativePlatformManager.Instance.tid;
            // These differ from PurchaseGetRequest's parameters only by purchaseData and
            // signature, and all four values are taken at send time.
            dto.purchase.purchaseData = NativePlatformManager.Instance.purchaseData;
            dto.purchase.signature = NativePlatformManager.Instance.signature;
            return dto;
        }

        public class Dto : RequestDtoBase
        {
            public _user user = new _user();
            public _purchase purchase = new _purchase();

            public class _user
            {
                public string token;
            }

            public class _purchase
            {
                public string tid;
                public string purchaseData;
                public string signature;
            }
        }
    }

    public class PurchaseChargeResponse : NativePlatformResponseBase<PurchaseChargeResponse.Dto>
    {
        public PurchaseChargeResponse(Action<Dto> onSuccess, Action<ErrorDto> onError) : base(onSuccess, onError)
        {
        }

        public class Dto : ResponseDtoBase
        {
            /// <summary>
            /// status reaches the caller just as the server gives it, and this response keeps
            /// nothing of its own.
            /// </summary>
            public string tid;
            public string status;
        }
    }
}
