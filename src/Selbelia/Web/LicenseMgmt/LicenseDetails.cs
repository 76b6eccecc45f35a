using Newtonsoft.Json;

namespace IXVEVO.Selbelia.Web.LicenseMgmt
{
    /// <summary>
    /// License Details
    /// </summary>
    public class LicenseDetails
    {
        /// <summary>
        /// Total licenses
        /// </summary>
        public int totalLicenses;
        /// <summary>
        /// Licenses assigned
        /// </summary>
        public int licensesAssigned;
        /// <summary>
        /// Licenses available
        /// </summary>
        public int licensesAvailable;
        /// <summary>
        /// Number of days until the license expires
        /// </summary>
        public int numberDaysUntilLicenseExpire;
        /// <summary>
        /// License server connection status
        /// </summary>
        public string licenseServerConnectionStatus;
        /// <summary>
        /// Last time connected to the license server
        /// </summary>
        public string lastTimeConnectedToLicenseServer;
        /// <summary>
        /// License type
        /// </summary>
        public string licenseType;
    }
}
