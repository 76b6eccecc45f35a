using System.Collections.Generic;
using IXVEVO.Selbelia.Web.DeviceMgmt;

namespace IXVEVO.Selbelia.Web.DiscoveryMgmt
{
    /// <summary>
    /// Model class to create the discovery job.
    /// </summary>
    public class DiscoveryJob
    {
        /// <summary>
        /// DiscoveryJobId
        /// </summary>
        public string discoveryJobId;
        /// <summary>
        /// Group id
        /// </summary>
        public string groupId;

        /// <summary>
        /// Discovery type 
        /// </summary>
        public string discoveryType;

        /// <summary>
        /// Ip address 
        /// </summary>
        public List<string> ipAddresses;

        /// <summary>
        /// Hops 
        /// </summary>
        public int hops;
        /// <summary>
        /// starting IP range address
        /// </summary>
        public string startIPRange;
        /// <summary>
        /// ending IP range address
        /// </summary>
        public string endIPRange;

        /// <summary>
        /// Discovery job name
        /// </summary>
        public string discoveryJobName;
    }
}
