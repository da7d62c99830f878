/// <summary>
/// Request payload listing purchase details: stock, product, paid and earned amounts, and
/// transaction ID.
/// </summary>
public class RequestShopBuystoneregist : RequestBase
{
    public int StockId;
    public string ProductId;
    public int PaidJpy;
    public int PaidAmount;
    public int EarnedAmount;
    public int AdditionalAmount;
    public string TransactionId;
}
