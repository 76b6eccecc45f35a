namespace IXVEVO.Selbelia.Web.SystemMgmt
{
    /// <summary>
    /// SmtpSettingsVerificationResult
    /// </summary>
    public class SmtpSettingsVerificationResult
    {
        /// <summary>
        /// status
        /// </summary>
        public string status;

        /// <summary>
        /// errorCode
        /// </summary>
        public string errorCode;

        /// <summary>
        /// errorMessage
        /// </summary>
        public string errorMessage;
    }
}
