namespace IXVEVO.Selbelia.Web.Authentication
{
    /// <summary>
    /// Model class to encapsulate login send and receive payloads.
    /// </summary>
    public class TokenDetails
    {
        /// <summary>
        /// Token type
        /// </summary>
        public string tokenType;

        /// <summary>
        /// Corresponding token 
        /// </summary>
        public string token;

        /// <summary>
        /// Authetication credential usage type 
        /// </summary>
        public string tokenUsageType;
    }
}
