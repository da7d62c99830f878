/// <summary>
/// Request payload carrying a single integer Status on top of RequestBase.
/// </summary>
public class RequestTutorialSetstatus : RequestBase
{
    public int Status;
}
