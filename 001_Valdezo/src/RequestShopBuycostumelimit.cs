/// <summary>
/// Request payload holding one PaidStone amount on top of RequestUserBase.
/// </summary>
public class RequestShopBuycostumelimit : RequestUserBase
{
    public int PaidStone;
}
