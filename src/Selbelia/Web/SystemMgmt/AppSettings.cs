using System;

namespace IXVEVO.Selbelia.Web.SystemMgmt
{
    /// <summary>
    /// AppSettings
    /// </summary>
    public class AppSettings
    {
        /// <summary>
        /// id
        /// </summary>
        public string id;

        /// <summary>
        /// EnableRemediation
        /// </summary>
        public Boolean enableRemediation;

        /// <summary>
        /// resolveIpToHostName
        /// </summary>
        public Boolean resolveIpToHostName;

        /// <summary>
        /// ShouldSerialize
        /// </summary>
        /// <returns></returns>
        public bool ShouldSerializeid()
        {
            // Newtonsoft.Json calls this by naming convention and skips the id field when it
            // returns false, so id is never written into the request body.
            return false;
        }
    }
}
