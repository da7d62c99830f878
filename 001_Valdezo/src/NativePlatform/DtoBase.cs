namespace NativePlatform
{
    /// <summary>
    /// Parameters of a native platform request; sent as the "params" of its call.
    /// </summary>
    public class RequestDtoBase
    {
    }

    /// <summary>
    /// The "result" of a native platform call.
    /// </summary>
    public class ResponseDtoBase
    {
    }
}
