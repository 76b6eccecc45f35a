namespace IXVEVO.Selbelia.Web.Error
{
    /// <summary>
    /// Model class to encapsulate the error message returned by the server.
    /// </summary>
    public class ErrorMessageFromServer
    {
        /// <summary>
        /// Error message
        /// </summary>
        public string message;

        /// <summary>
        /// Status code
        /// </summary>
        public string statusCode;
        /// <summary>
        /// stackTrace
        /// </summary>
        public string stackTrace;
    }
}
