namespace TalsaRa
{
    /// <summary>
    /// An error answered by the native platform's server or plugin: its code (e.g.
    /// "migration.notFound", "api.expired"), message and detail.
    /// </summary>
    public class ErrorDto
    {
        public string code;
        public string message;
        public string detail;
    }

    /// <summary>
    /// The platform's server could not be reached.
    /// </summary>
    public class ErrorNetworkDisconnected : ErrorDto
    {
    }

    /// <summary>
    /// The platform's server answered with something that is neither a result nor an error.
    /// </summary>
    public class ErrorNetworkUnknown : ErrorDto
    {
    }
}
