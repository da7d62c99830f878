/// <summary>
/// Request payload holding one PaidStone amount on top of RequestUserBase.
/// </summary>
public class RequestShopLpfullrecovery : RequestUserBase
{
    public int PaidStone;
}
