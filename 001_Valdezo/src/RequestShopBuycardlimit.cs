/// <summary>
/// Request payload holding one PaidStone amount on top of RequestUserBase.
/// </summary>
public class RequestShopBuycardlimit : RequestUserBase
{
    public int PaidStone;
}
