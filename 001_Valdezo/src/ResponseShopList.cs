/*
 * Holds the shop screen data: player info, birthday flag, LP recovery price, the card and costume
 * LIMIT counts, units, prices and caps, the product list and the regulation state. The constructor
 * converts each byte-array key to a string and chooses how to read its value. "PlayerInfo" is
 * rebuilt from its nested map. Any value whose runtime type is exactly object[] becomes a list of
 * ProductInfo. Everything else passes unchanged to the inherited SetProperty.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ショップ情報取得時のレスポンスを扱います.
/// </summary>
[System.Serializable]
public class ResponseShopList : BaseModel<ResponseShopList> 
{
	/// <summary>
	/// プレイヤー情報
	/// </summary>
	[SerializeField]
	private PlayerInfo playerInfo;
	
	/// <summary>
	/// 誕生日登録フラグ
	/// </summary>
	[SerializeField]
	private int isBirthdayRegist;
	
	/// <summary>
	/// LP2倍/回復/全回復の購入に必要な石数
	/// </summary>
	[SerializeField]
	private int lpFullRecoveryStone;
	
	//画面下部のCARDLIMIT・COSTUMELIMIT購入
	/// <summary>
	/// カードLIMIT購入数
	/// </summary>
	[SerializeField]
	private int cardLimitPurchased;

	/// <summary>
	/// カードLIMIT増加数
	/// </summary>
	[SerializeField]
	private int cardLimitUnit;
	
	/// <summary>
	/// カードLIMIT必要石数
	/// </summary>
	[SerializeField]
	private int cardLimitStone;

	/// <summary>
	/// カードLIMIT購入上限回数
	/// </summary>
	[SerializeField]
	private int cardLimitPurchaseRoof;	
	
	/// <summary>
	/// コスチュームLIMIT購入数
	/// </summary>
	[SerializeField]
	private int costumeLimitPurchased;

	/// <summary>
	/// コスチュームLIMIT増加数
	/// </summary>
	[SerializeField]
	private int costumeLimitUnit;
	
	/// <summary>
	///  コスチュームLIMIT必要石数
	/// </summary>
	[SerializeField]
	private int costumeLimitStone;

	/// <summary>
	/// コスチュームLIMIT購入上限回数
	/// </summary>
	[SerializeField]
	private int costumeLimitPurchaseRoof;	
	
	/// <summary>
	/// データ数
	/// </summary>
	[SerializeField]
	private int productCount;
	
	/// <summary>
	/// 商品リスト
	/// </summary>
	[SerializeField]
	private List<ProductInfo> productList;

	/// <summary>
	/// 購入規制
	/// </summary>
	[SerializeField]
	private int purchaseRegulation;

	/// <summary>
	/// 告知開始日時
	/// </summary>
	[SerializeField]
	private string noticeStartDate;
	
	
	public ResponseShopList( Dictionary<object, object> param = null)
	{
		// A null map leaves playerInfo, productList and both strings null and every count 0.
		if (param == null)
		{
			return;
		}

		foreach (var p in param)
		{
			var key = Valdezo.Utility.ConvertUtility.ConvertByteToStringEncode(p.Key as byte[]);
			var val = p.Value;

			// The key test runs before the array test below, so a PlayerInfo map is never read as
			// a product list.
			if (key == "PlayerInfo")
			{
				var playerInfo = new PlayerInfo(val as Dictionary<object, object>);
				SetProperty(key, playerInfo);				
			}

			else if (val != null && val.GetType() == typeof(object[]))
			{
				// This branch is chosen by value type, not by key. Any key whose value is exactly
				// object[] becomes a List<ProductInfo>, so a second array field added to the reply
				// would also be read as products. A string[] fails the exact type check and falls
				// to the last branch.
				var list = new List<ProductInfo>();
				foreach (var d in val as object[])
				{
					// Elements keep the server order. A non-map element reaches ProductInfo as
					// null.
					list.Add(new ProductInfo(d as Dictionary<object, object>));
				}

				SetProperty(key, list);
			}

			else
			{
				// Null values also land here, because the array branch skips them.
				SetProperty(key, val);
			}
		}
	}		
	
	public PlayerInfo PlayerInfo
	{
		get
		{
			return this.playerInfo;
		}
		
		set
		{
			this.playerInfo = value;
		}
	}
	
	public int IsBirthdayRegist
	{
		get
		{
			return this.isBirthdayRegist;
		}
		
		set
		{
			this.isBirthdayRegist = value;
		}
	}
	public int LpFullRecoveryStone
	{
		get
		{
			return this.lpFullRecoveryStone;
		}
		
		set
		{
			this.lpFullRecoveryStone = value;
		}
	}
	/// <summary>
	/// These LIMIT values are only stored here; any arithmetic on purchases, units, prices and caps
	/// happens in callers.
	/// </summary>
	public int CardLimitPurchased
	{
		get
		{
			return this.cardLimitPurchased;
		}
		
		set
		{
			this.cardLimitPurchased = value;
		}
	}
	
	public int CardLimitUnit
	{
		get
		{
			return this.cardLimitUnit;
		}
		
		set
		{
			this.cardLimitUnit = value;
		}
	}

	public int CardLimitStone
	{
		get
		{
			return this.cardLimitStone;
		}
		
		set
		{
			this.cardLimitStone = value;
		}
	}
	
	public int CardLimitPurchaseRoof
	{
		get
		{
			return this.cardLimitPurchaseRoof;
		}
		
		set
		{
			this.cardLimitPurchaseRoof = value;
		}
	}

	//コスチュームLIMIT
	public int CostumeLimitPurchased
	{
		get
		{
			return this.costumeLimitPurchased;
		}
		
		set
		{
			this.costumeLimitPurchased = value;
		}
	}

	public int CostumeLimitUnit
	{
		get
		{
			return this.costumeLimitUnit;
		}
		
		set
		{
			this.costumeLimitUnit = value;
		}
	}
	
	public int CostumeLimitStone
	{
		get
		{
			return this.costumeLimitStone;
		}
		
		set
		{
			this.costumeLimitStone = value;
		}
	}
	
	public int CostumeLimitPurchaseRoof
	{
		get
		{
			return this.costumeLimitPurchaseRoof;
		}
		
		set
		{
			this.costumeLimitPurchaseRoof = value;
		}
	}
	
	/// <summary>
	/// ProductCount is set separately from the list and is never compared with ProductList.Count
	/// here.
	/// </summary>
	public int ProductCount
	{
		get
		{
			return this.productCount;
		}
		
		set
		{
			this.productCount = value;
		}
	}
	
	public List<ProductInfo> ProductList
	{
		get
		{
			return this.productList;
		}
		
		set
		{
			this.productList = value;
		}
	}

	public int PurchaseRegulation
	{
		get
		{
			return this.purchaseRegulation;
		}
		
		set
		{
			this.purchaseRegulation = value;
		}
	}

	public string NoticeStartDate
	{
		get
		{
			return this.noticeStartDate;
		}
		
		set
		{
			this.noticeStartDate = value;
		}
	}
}
