using System;
using System.Collections.Generic;

namespace IXVEVO.Selbelia.Web.SystemMgmt
{
    /// <summary>
    /// SmtpSettings
    /// </summary>
    public class SmtpSettings
    {
        /// <summary>
        /// Id
        /// </summary>
        public string id;
        /// <summary>
        /// Server
        /// </summary>
        public string server;
        /// <summary>
        /// Port
        /// </summary>
        public int port;
        /// <summary>
        /// Recipients
        /// </summary>
        public List<string> recipients;
        /// <summary>
        /// Username
        /// </summary>
        public string username;
        /// <summary>
        /// Password
        /// </summary>
        public string password;
        /// <summary>
        /// Domain
        /// </summary>
        public string domain;
        /// <summary>
        /// EnableSsl
        /// </summary>
        public Boolean enableSsl;
        /// <summary>
        /// UseDefaultCredentials
        /// </summary>
        public Boolean useDefaultCredentials;
        /// <summary>
        /// FromAddress
        /// </summary>
        public string fromAddress;
        /// <summary>
        /// Subject
        /// </summary>
        public string subject;
    }
}
