/*
 * Holds one shop product decoded from a server reply whose keys arrive as byte arrays. The
 * constructor turns each key into text and passes it, with its raw value, to SetProperty from
 * BaseModel. The properties then read and write the fields as they are, with no checks or derived
 * values.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Utility;

/// <summary>
/// A shop product.
/// </summary>
[Serializable]
public class ProductInfo : BaseModel<ProductInfo>
{
    #region Variable
    /// <summary>
    /// The fields are private but carry SerializeField, so Unity serializes them; other code
    /// reaches them only through the properties below.
    /// </summary>
    [SerializeField]
    private string productId;
    [SerializeField]
    private string productName;
    [SerializeField]
    private int priceJpy;
    [SerializeField]
    private int paidAmount;
    [SerializeField]
    private int earnedAmount;
    [SerializeField]
    private int additionalAmount;
    [SerializeField]
    private int isStockLimit;
    [SerializeField]
    private int stockId;
    [SerializeField]
    private int stockCount;
    #endregion Variable

    /// <summary>
    /// A null param returns at once, leaving the strings null and the ints zero.
    /// </summary>
    public ProductInfo(Dictionary<object, object> param = null)
    {
        if (param == null) return;
        foreach (var pair in param)
        {
            // A key that is not a byte array turns into null through the as-cast before it is
            // decoded.
            var key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            // The value goes on as received: no int or string is parsed, converted or
            // range-checked here.
            SetProperty(key, pair.Value);
        }
    }

    public string ProductId
    {
        set { productId = value; }
        get { return productId; }
    }
    public string ProductName
    {
        set { productName = value; }
        get { return productName; }
    }
    public int PriceJpy
    {
        set { priceJpy = value; }
        get { return priceJpy; }
    }
    public int PaidAmount
    {
        set { paidAmount = value; }
        get { return paidAmount; }
    }
    public int EarnedAmount
    {
        set { earnedAmount = value; }
        get { return earnedAmount; }
    }
    public int AdditionalAmount
    {
        set { additionalAmount = value; }
        get { return additionalAmount; }
    }
    public int IsStockLimit
    {
        set { isStockLimit = value; }
        get { return isStockLimit; }
    }
    public int StockId
    {
        set { stockId = value; }
        get { return stockId; }
    }
    public int StockCount
    {
        set { stockCount = value; }
        get { return stockCount; }
    }
}
